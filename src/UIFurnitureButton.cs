using UnityEngine;

/// <summary>
/// A button bound to one furniture piece; tapping it runs the piece's reaction, which opens the
/// info panel.
/// </summary>
public class UIFurnitureButton : MonoBehaviour
{
    private ReplacFurnitureReaction furniturereaction;

    public void InitFurnitureButton(ReplacFurnitureReaction reaction)
    {
        furniturereaction = reaction;
        gameObject.SetActive(true);
    }

    void OnMouseDown()
    {
        furniturereaction.React(this);
    }
}
