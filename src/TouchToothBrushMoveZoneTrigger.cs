/*
 * Animates a toothbrush between two poses by overriding drag hooks of its base class. On drag
 * start, it jumps the brush to the end pose and shows proam_obj once the tweens finish. On
 * release, it accepts the drop, hides proam_obj and jumps the brush back to the start pose.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TouchToothBrushMoveZoneTrigger : TouchMoveZoneTrigger {
    public Transform toothbrush_start, toothbrush_end;
    public GameObject proam_obj;
    Vector3 last_snap_position = Vector3.zero;
    public override void TouchBeginMethed()
    {
        base.TouchBeginMethed();
        // Killing earlier tweens stops a return animation that is still running from fighting this
        // jump.
        transform.DOKill();
        transform.DOJump(toothbrush_end.position,1f,1,0.6f);
        transform.DORotateQuaternion(toothbrush_end.rotation, 0.6f).SetDelay(0.3f);
        StopAllCoroutines();
        StartCoroutine(WaitProamShow());
    }
    IEnumerator WaitProamShow() {
        // The wait is 0.9 s because the rotation starts after 0.3 s and lasts 0.6 s.
        yield return new WaitForSeconds(0.9f);
        proam_obj.SetActive(true);
    }
    public override bool TouchIsEndMethed(RaycastHit _hitinfo)
    {
        // Always accepts and records where the brush was released, so TouchEndMethed can start its
        // return from there.
        last_snap_position = transform.position;
        return true;
    }
    public override void TouchEndMethed(RaycastHit _hitinfo)
    {
        // Stops a pending proam_obj reveal, so a release within 0.9 s of starting the drag cannot
        // show it after it was hidden.
        StopAllCoroutines();
        proam_obj.SetActive(false);
        transform.position = last_snap_position;
        transform.DOKill();
        transform.DOJump(toothbrush_start.position, 1f, 1, 0.6f).SetDelay(0.3f);
        transform.DORotateQuaternion(toothbrush_start.rotation, 0.6f);
    }
}
