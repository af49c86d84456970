/*
 * Makes an object draggable and snaps it back unless a subclass accepts the drop. Start records
 * the starting position and adds an EventTrigger for begin, drag and end. Begin and drag lock the
 * living-room camera. Drag moves the object under the pointer at its current screen depth. End
 * unlocks the camera, raycasts from the pointer and asks TouchIsEndMethed whether to call
 * TouchEndMethed or return to the start. The virtual hooks let subclasses add behaviour at each
 * stage.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TouchMoveTrigger : MonoBehaviour {
    [HideInInspector]
    public Vector3 startposition;
    public PLayerReactionCollection playmoveendreactioncollection;
    public PLayerReactionCollection playmovereactioncollection;
    Vector3 SetVec;
    // Use this for initialization
    void Start () {
        startposition = transform.position;

        UnityAction<BaseEventData> touchmoveCallBack = new UnityAction<BaseEventData>(TouchMove);
        EventTrigger.Entry Movetouch = new EventTrigger.Entry { eventID = EventTriggerType.Drag };
        Movetouch.callback.AddListener(touchmoveCallBack);

        UnityAction<BaseEventData> touchmoveEndCallBack = new UnityAction<BaseEventData>(TouchEnd);
        EventTrigger.Entry MovetouchEnd = new EventTrigger.Entry { eventID = EventTriggerType.EndDrag };
        MovetouchEnd.callback.AddListener(touchmoveEndCallBack);

        UnityAction<BaseEventData> touchmoveBeginCallBack = new UnityAction<BaseEventData>(TouchBegin);
        EventTrigger.Entry MovetouchBegin = new EventTrigger.Entry { eventID = EventTriggerType.BeginDrag };
        MovetouchBegin.callback.AddListener(touchmoveBeginCallBack);



        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        trigger.triggers.Add(Movetouch);
        trigger.triggers.Add(MovetouchEnd);
        trigger.triggers.Add(MovetouchBegin);
    }

    void TouchBegin(BaseEventData _data) {
        if (LivingRoomCameraController.main) LivingRoomCameraController.main.CanMove = false;
        TouchBeginMethed();
    }

    void TouchEnd(BaseEventData _data) {
        if (LivingRoomCameraController.main) LivingRoomCameraController.main.CanMove = true;
        // The drop is tested with Input.mousePosition rather than the event's own pointer data.
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitinfo;
        if (Physics.Raycast(ray, out hitinfo))
        {
            if (TouchIsEndMethed(hitinfo))
            {
                TouchEndMethed(hitinfo);
            }
            else
            {
                // A miss or a rejected hit puts the object back at startposition, and the end
                // reaction still fires below.
                transform.position = startposition;
            }
        }
        else {
            transform.position = startposition;
        }

        if (playmoveendreactioncollection)
        {
            playmoveendreactioncollection.React();
        }
    }
    public virtual bool TouchIsEndMethed(RaycastHit _hitinfo) {
        // The base class rejects every drop, so without an override a drag always snaps back.
        return false;
    }
    public virtual void TouchEndMethed(RaycastHit _hitinfo) {
    }
    public virtual void TouchBeginMethed() { }
    public virtual void TouchMove(BaseEventData _data)
    {
        if (LivingRoomCameraController.main) LivingRoomCameraController.main.CanMove = false;
        Vector3 targetpos = Camera.main.WorldToScreenPoint(transform.position);
        // Keeps the object's current distance from the camera, so it moves in a plane parallel to
        // the screen.
        Vector3 MousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetpos.z);
        Vector3 worldpos = Camera.main.ScreenToWorldPoint(MousePos);
        transform.position = worldpos;
        // Negative local z is clamped to 0 after each move, so the object cannot cross its
        // parent's z = 0 plane.
        if (transform.localPosition.z < 0) {
            SetVec.Set(transform.localPosition.x, transform.localPosition.y, 0f);
            transform.localPosition = SetVec;
        }
        TouchMoveMethed();
    }
    public virtual void TouchMoveMethed() {
        if (playmovereactioncollection)
        {
            playmovereactioncollection.React();
        }
    }
}
