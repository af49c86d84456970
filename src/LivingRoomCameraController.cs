using UnityEngine;

/// <summary>
/// A room's camera. While CanMove, dragging pans it sideways within maxoffset of where it started;
/// main is the camera of the room that is on.
/// </summary>
public class LivingRoomCameraController : MonoBehaviour
{
    public static LivingRoomCameraController main;
    public bool CanMove = true;
    public float maxoffset = 2f;
    public float unitsperpixel = 0.01f;
    private Vector3 initposition;
    private Vector3 lastmouse;

    void Awake()
    {
        initposition = transform.localPosition;
    }

    void OnEnable()
    {
        main = this;
    }

    void Update()
    {
        Vector3 mouse = Input.mousePosition;
        if (CanMove && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
        {
            float x = transform.localPosition.x - (mouse.x - lastmouse.x) * unitsperpixel;
            x = Mathf.Clamp(x, initposition.x - maxoffset, initposition.x + maxoffset);
            transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        }
        lastmouse = mouse;
    }

    public void MoveInitPostionIm()
    {
        transform.localPosition = initposition;
    }
}
