// Stand-in for NGUI (TweenFill): tweens the fill amount of the UISprite on its object.
using UnityEngine;

public class TweenFill : UITweener
{
    public float from = 1f;

    public float to = 1f;

    protected override void Sample(float f)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.fillAmount = Lerp(from, to, f);
        }
    }
}
