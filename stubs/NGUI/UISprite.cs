// Stand-in for NGUI (UISprite): a sprite widget that holds its fill amount (0..1); nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    private float fill = 1f;

    public float fillAmount
    {
        get { return fill; }
        set { fill = Mathf.Clamp01(value); }
    }
}
