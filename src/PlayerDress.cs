/*
 * Applies the saved dress to a character and makes its eyes blink. Start copies the saved dress
 * from the PlayerDressUp arrays. It puts textures on the body and each extra renderer, or a
 * material on the single renderer, as is_replace_poodle picks. Outside the bedroom, OnEnable turns
 * off the RandomEyes3D random blink and starts a coroutine that drives one blend shape; OnDisable
 * stops it and reopens the eyes.
 */
using UnityEngine;
using System.Collections;
using CrazyMinnow.SALSA;

public class PlayerDress : MonoBehaviour
{
    public PlayerDressUp playerdress;
    public SkinnedMeshRenderer _meshrender; //裙子2
    public bool is_replace_poodle;
    public SkinnedMeshRenderer _meshrender_body;    //裙子1
    public SkinnedMeshRenderer[] _meshrender_other;

    /// <summary>
    /// Index of the blend shape the blink coroutines drive, chosen in Awake from the application's
    /// product name, with 4 as the default.
    /// </summary>
    private int eyesIndex;
    /// <summary>
    /// Cached yields: every 3 seconds the eyes close for 0.05 seconds.
    /// </summary>
    private WaitForSeconds BlinkSpeed = new WaitForSeconds(3f);
    private WaitForSeconds BlinkDuration = new WaitForSeconds(0.05f);
    
    void Awake()
    {
        if (Application.productName.Contains("Bear"))
        {
            eyesIndex = 0;
        }
        else if (Application.productName.Contains("Poodle"))
        {
            eyesIndex = 3;
        }
        else if (Application.productName.Contains("Dalmatian"))
        {
            eyesIndex = 7;
        }
        else
        {
            eyesIndex = 4;
        }
    }

    void Start()
    {
        if (is_replace_poodle)
        {
            _meshrender_body.material.mainTexture = playerdress._replace_dress_texture_body[PlayerPrefsKey.GetPlayerCurrentDress()];
            for (int i = 0; i < _meshrender_other.Length; i++)
            {
                _meshrender_other[i].material.mainTexture = playerdress._replace_dress_texture_other[PlayerPrefsKey.GetPlayerCurrentDress()];
            }
        }
        else {
            _meshrender.material = playerdress._replace_dress_material[PlayerPrefsKey.GetPlayerCurrentDress()];
        }

    }

    void OnEnable()
    {
        // A missing state manager counts as not being in the bedroom, so the blink still runs.
        if (PLayerStateManager.instance == null || PLayerStateManager.instance.GetCurrentRoom() != PLayerStateManager.Room.BedRoom)
        {
            if (gameObject.GetComponent<RandomEyes3D>())
                gameObject.GetComponent<RandomEyes3D>().randomBlink = false;
            if (is_replace_poodle)
            {
                StartCoroutine(PoodleEyesBlink());
            }
            else
            {
                StartCoroutine(EyesBlink());
            }
        }
    }

    void OnDisable()
    {
        if (PLayerStateManager.instance == null || PLayerStateManager.instance.GetCurrentRoom() != PLayerStateManager.Room.BedRoom)
        {
            StopAllCoroutines();
            if (is_replace_poodle)
            { 
            // Setting the weight to 0 leaves the eyes open even if the coroutine was stopped
            // mid-blink.
            _meshrender_body.SetBlendShapeWeight(eyesIndex, 0f);
            }
            else
            {
                _meshrender.SetBlendShapeWeight(eyesIndex, 0f);
            }
        }
    }

    IEnumerator EyesBlink()
    {
        while (true)
        {
            yield return BlinkSpeed;
            _meshrender.SetBlendShapeWeight(eyesIndex, 100f);
            yield return BlinkDuration;
            _meshrender.SetBlendShapeWeight(eyesIndex, 0f);
        }
    }
    /// <summary>
    /// Goes through the body renderer instead of _meshrender, which the poodle setup swaps by
    /// texture.
    /// </summary>
    IEnumerator PoodleEyesBlink()
    {
        while (true)
        {
            yield return BlinkSpeed;
            if (is_replace_poodle)
            {
                _meshrender_body.SetBlendShapeWeight(eyesIndex, 100f);
                yield return BlinkDuration;
                _meshrender_body.SetBlendShapeWeight(eyesIndex, 0f);
            }
        }
    }
}
