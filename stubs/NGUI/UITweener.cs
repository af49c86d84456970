// Stand-in for NGUI (UITweener): the base of the widget tweens, advanced in its Update by Time.deltaTime.
using UnityEngine;

/// <summary>
/// Moves a factor from 0 to 1 over duration seconds while enabled (linear), and hands it to Sample.
/// Once stops at the end and disables itself; Loop starts again from 0; PingPong turns back at each end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Style style = Style.Once;

    public float duration = 1f;

    private float factor;
    private bool forward = true;

    /// <summary>Plays from the current factor toward 1.</summary>
    public void PlayForward()
    {
        forward = true;
        enabled = true;
    }

    /// <summary>Goes back to the start of the current direction and applies it.</summary>
    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    private void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor += forward ? step : -step;
        if (style == Style.Loop && factor > 1f)
        {
            factor -= (float)System.Math.Floor(factor);
        }
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = factor > 1f ? 2f - factor : -factor;
            forward = !forward;
        }
        if (style == Style.Once && (factor >= 1f || factor <= 0f))
        {
            factor = factor >= 1f ? 1f : 0f;
            Sample(factor);
            enabled = false;
            return;
        }
        Sample(factor);
    }

    /// <summary>Applies the value at factor f (0..1).</summary>
    protected abstract void Sample(float f);

    /// <summary>from + (to - from) * f, as Mathf.Lerp: at f = 1 it may miss to by a rounding.</summary>
    protected static float Lerp(float from, float to, float f)
    {
        return from + (to - from) * f;
    }
}
