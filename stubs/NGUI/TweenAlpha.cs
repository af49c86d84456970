// Stand-in for NGUI (TweenAlpha): tweens the alpha of the UILabel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;

    public float to = 1f;

    protected override void Sample(float f)
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            label.alpha = Lerp(from, to, f);
        }
    }
}
