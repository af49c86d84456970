using UnityEngine;

/// <summary>
/// The info panel of the furniture piece last tapped: one choice per FurnitureData entry, in
/// order, with the sign on the selected one.
/// </summary>
public class UIFurnitureInfo : MonoBehaviour
{
    public GameObject infopanel;
    public UITexture[] choices;
    public Transform selectsign;
    private ReplacFurnitureReaction currentreaction;

    public void ShowFurnitureInfo(ReplacFurnitureReaction reaction)
    {
        currentreaction = reaction;
        infopanel.SetActive(true);
        for (int i = 0; i < choices.Length; i++)
        {
            bool _has = i < reaction.furnituredatas.Length;
            choices[i].gameObject.SetActive(_has);
            if (_has)
            {
                choices[i].mainTexture = reaction.furnituredatas[i].furniture_material.mainTexture;
            }
        }
        ShowSelectSign();
    }

    /// <summary>
    /// Called by the choice buttons with their index.
    /// </summary>
    public void SelectFurniture(int _tag)
    {
        currentreaction.ShowCurrentTagObj(_tag);
        currentreaction.SelectCurrentTag(_tag);
        ShowSelectSign();
    }

    private void ShowSelectSign()
    {
        for (int i = 0; i < currentreaction.furnituredatas.Length; i++)
        {
            if (currentreaction.furnituredatas[i].furniture_is_slelect)
            {
                selectsign.parent = choices[i].transform;
                selectsign.localPosition = Vector3.zero;
            }
        }
    }
}
