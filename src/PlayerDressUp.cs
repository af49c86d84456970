/*
 * Drives the dress preview. It shows the saved dress, steps through the available dresses with
 * wrap-around, and saves the chosen index. _tag is the previewed index, shared by every method,
 * and is_replace_poodle picks between swapping body and extra textures and swapping a single
 * material. Nothing is saved until ChangeDressSure runs, and GetIsCurrentDress compares the
 * preview against the saved index.
 */
using UnityEngine;

public class PlayerDressUp : MonoBehaviour
{
    public SkinnedMeshRenderer _meshrender; //裙子2
    public Material[] _replace_dress_material;
    public string[] _replace_dress_name;

    public bool is_replace_poodle;
    public SkinnedMeshRenderer _meshrender_body;    //裙子1
    public SkinnedMeshRenderer[] _meshrender_other;
    public Texture[] _replace_dress_texture_body;
    /// <summary>
    /// Indexed with the same _tag as the body textures, so each dress index needs an entry here
    /// too.
    /// </summary>
    public Texture[] _replace_dress_texture_other;

    private int _tag;

    void Start()
    {
        // A saved index out of range is clamped rather than wrapped: 7 with 5 dresses gives 4, and
        // a negative index gives 0.
        _tag = PlayerPrefsKey.GetPlayerCurrentDress();
        if (is_replace_poodle)
        {
            if (!_meshrender_body)
                return;
            if (_tag >= _replace_dress_texture_body.Length)
                _tag = _replace_dress_texture_body.Length - 1;
            if (_tag <= 0)
                _tag = 0;
            _meshrender_body.material.mainTexture = _replace_dress_texture_body[_tag];
            for (int i = 0; i < _meshrender_other.Length; i++)
            {
                _meshrender_other[i].material.mainTexture = _replace_dress_texture_other[_tag];
            }
        }
        else
        {
            if (!_meshrender)
                return;
            if (_tag >= _replace_dress_material.Length)
                _tag = _replace_dress_material.Length - 1;
            if (_tag <= 0)
                _tag = 0;
            _meshrender.material = _replace_dress_material[_tag];
        }
    }

    /// <summary>
    /// Wraps around: stepping left from 0 gives the last dress, and in ChangeDressRight stepping
    /// right from the last dress gives 0.
    /// </summary>
    public void ChangeDressLeft()
    {
        _tag--;
        if (is_replace_poodle)
        {
            if (_tag >= _replace_dress_texture_body.Length)
                _tag = 0;
            if (_tag < 0)
                _tag = _replace_dress_texture_body.Length - 1;
            _meshrender_body.material.mainTexture = _replace_dress_texture_body[_tag];
            for (int i = 0; i < _meshrender_other.Length; i++)
            {
                _meshrender_other[i].material.mainTexture = _replace_dress_texture_other[_tag];
            }
        }
        else {
            if (_tag >= _replace_dress_material.Length)
                _tag = 0;
            if (_tag < 0)
                _tag = _replace_dress_material.Length - 1;
            _meshrender.material = _replace_dress_material[_tag];
        }
    }

    public void ChangeDressRight()
    {
        _tag++;
        if (is_replace_poodle)
        {
            if (_tag >= _replace_dress_texture_body.Length)
                _tag = 0;
            if (_tag < 0)
                _tag = _replace_dress_texture_body.Length - 1;
            _meshrender_body.material.mainTexture = _replace_dress_texture_body[_tag];
            for (int i = 0; i < _meshrender_other.Length; i++)
            {
                _meshrender_other[i].material.mainTexture = _replace_dress_texture_other[_tag];
            }
        }
        else
        {
            if (_tag >= _replace_dress_material.Length)
                _tag = 0;
            if (_tag < 0)
                _tag = _replace_dress_material.Length - 1;
            _meshrender.material = _replace_dress_material[_tag];
        }
    }

    public void ChangeDressSure()
    {
        PlayerPrefsKey.SetPlayerCurrentDress(_tag);
    }

    /// <summary>
    /// True when the previewed dress is the saved one; UIDressUp uses this to show either its
    /// current marker or its confirm button.
    /// </summary>
    public bool GetIsCurrentDress()
    {
        if (_tag == PlayerPrefsKey.GetPlayerCurrentDress())
            return true;
        else
            return false;
    }

    /// <summary>
    /// Reads the name array with the preview index, so it needs an entry for each dress.
    /// </summary>
    public string GetDressName()
    {
        return _replace_dress_name[_tag];
    }
}
