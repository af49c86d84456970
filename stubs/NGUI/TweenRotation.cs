// Stand-in for NGUI (TweenRotation): tweens its object's local rotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;

    public Vector3 to;

    /// <summary>Adds (or reuses) the object's TweenRotation and starts it from the current local rotation to rot over duration seconds.</summary>
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = go.GetComponent<TweenRotation>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenRotation>();
        }
        tween.from = go.transform.localEulerAngles;
        tween.to = rot.eulerAngles;
        tween.duration = duration;
        tween.ResetToBeginning();
        tween.PlayForward();
        return tween;
    }

    protected override void Sample(float f)
    {
        Vector3 angles = new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f));
        transform.localRotation = Quaternion.Euler(angles);
    }
}
