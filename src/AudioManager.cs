using UnityEngine;

/// <summary>
/// The small games' sound effects, played only while sound is on in the settings.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public static bool canPlay()
    {
        return GameData.Sound_state;
    }

    public void PlaySound(AudioClip clip)
    {
        if (canPlay())
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
