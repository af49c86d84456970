// Stand-in for NGUI (UIProgressBar): holds the bar's value (0..1); nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    private float current = 1f;

    public float value
    {
        get { return current; }
        set { current = Mathf.Clamp01(value); }
    }
}
