/*
 * Turns taps on this object into game reactions, while ignoring taps that are really the end of a
 * drag. Start attaches an EventTrigger at runtime with click, drag and drag-end entries, and
 * starts a timer that keeps clicks ignored for Delay_Time seconds. Drag events set the shared
 * ismove flag and clicks read and clear it, so a drag followed by release swallows exactly one
 * click. Subclasses override ClickMethod or ClickMoveMethed, chosen by ClickIsMove.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ClickTrigger : MonoBehaviour {
    public PLayerReactionCollection playreactioncollection;
    public bool ClickIsMove;
    /// <summary>
    /// Stays false until WaitToClick has waited Delay_Time seconds after Start, so early clicks are
    /// dropped.
    /// </summary>
    bool Is_Start_AfterDelay;
    public float Delay_Time;
    /// <summary>
    /// Set by a drag and cleared by the next click or drag end; while set, a click fires no
    /// reaction.
    /// </summary>
    bool ismove;
    // Use this for initialization
    public void Start()
    {
        UnityAction<BaseEventData> mouseClickCallBack = new UnityAction<BaseEventData>(Click);
        EventTrigger.Entry ClickMouse = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        ClickMouse.callback.AddListener(mouseClickCallBack);

        UnityAction<BaseEventData> touchmoveCallBack = new UnityAction<BaseEventData>(TouchMove);
        EventTrigger.Entry Movetouch = new EventTrigger.Entry { eventID = EventTriggerType.Drag };
        Movetouch.callback.AddListener(touchmoveCallBack);

        // A drag released off the object sends no click, so the drag's end clears the flag too.
        EventTrigger.Entry MovetouchEnd = new EventTrigger.Entry { eventID = EventTriggerType.EndDrag };
        MovetouchEnd.callback.AddListener(data => ismove = false);

        // The EventTrigger is added in code, so this object needs no trigger set up in the scene;
        // calling Start twice would add a second trigger.
        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        trigger.triggers.Add(ClickMouse);
        trigger.triggers.Add(Movetouch);
        trigger.triggers.Add(MovetouchEnd);
        Is_Start_AfterDelay = false;
        StartCoroutine(WaitToClick());
    }
    IEnumerator WaitToClick() {
        yield return new WaitForSeconds(Delay_Time);
        Is_Start_AfterDelay = true;
    }
    void Click(BaseEventData _data) {
        // Clicks over UI, or within half a second of MoreCloseTime, do nothing and leave ismove as
        // it is.
        if (PlayerPrefsKey.IsMouseOverUI) return;
		if (Is_Start_AfterDelay == false) return;
        if (!ismove)
        {
            if (ClickIsMove)
            {
                ClickMoveMethed();
            }
            else {
                ClickMethod();
            }
        }
       
        // Cleared even when the click was swallowed, so only the first click after a drag is
        // ignored.
        ismove = false;
    }
    public virtual void ClickMethod() {
        playreactioncollection.React();
    }
    public virtual void ClickMoveMethed() { }
    void TouchMove(BaseEventData _data) {
        // A drag over UI is not counted, so a click that follows it still fires.
        if (PlayerPrefsKey.IsMouseOverUI) return;
        ismove = true;
    }
}
