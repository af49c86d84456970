// Stand-in for NGUI (UICamera): the UI event camera's static state; its raycast is the engine stand-in's raycast.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>The camera of the current UI event (set by the host; null after a reset).</summary>
    public static Camera currentCamera;

    /// <summary>The hit of the last Raycast.</summary>
    public static RaycastHit lastHit;

    static UICamera()
    {
        EngineHost.AddResetHook(() =>
        {
            currentCamera = null;
            lastHit = default(RaycastHit);
        });
    }

    /// <summary>True when a UI collider is under the screen point: what Physics.Raycast reports through
    /// currentCamera (or Camera.main); the hit goes to lastHit.</summary>
    public static bool Raycast(Vector3 inPos)
    {
        Camera cam = currentCamera != null ? currentCamera : Camera.main;
        Ray ray = cam != null ? cam.ScreenPointToRay(inPos) : default(Ray);
        return Physics.Raycast(ray, out lastHit);
    }
}
