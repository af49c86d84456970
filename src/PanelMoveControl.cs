/*
 * Clamps a scrolling panel's local y position to the range -421 to 290 every frame, and stops the
 * ScrollRect's inertia whenever the panel reaches either end.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMoveControl : MonoBehaviour 
{

    RectTransform trans;
    ScrollRect rect;

    void Start () 
    {
        rect = gameObject.GetComponent<ScrollRect>();
    }

    void Update () 
    {
        MobileUpdate();
    }

    void MobileUpdate ()
    {
        // StopMovement runs before the position is reset, so leftover velocity cannot push the
        // panel past the limit again on the next frame.
        if (gameObject.transform.localPosition.y > 290)
       {
           rect.StopMovement();
           gameObject.transform.localPosition =new Vector3(gameObject.transform.localPosition.x, 290f, gameObject.transform.localPosition.z);
       }

       if (gameObject.transform.localPosition.y < -421)
       {
           rect.StopMovement();
           gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -421f, gameObject.transform.localPosition.z);
       }
    }
}
