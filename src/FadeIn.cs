using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen cover. StartFadeIn makes it opaque and then clear over _time seconds, so the scene
/// fades in behind it.
/// </summary>
[RequireComponent(typeof(Image))]
public class FadeIn : MonoBehaviour
{
    public void StartFadeIn(float _time)
    {
        Image cover = GetComponent<Image>();
        cover.CrossFadeAlpha(1f, 0f, true);
        cover.CrossFadeAlpha(0f, _time, true);
    }
}
