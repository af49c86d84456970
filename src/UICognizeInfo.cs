using UnityEngine;

/// <summary>
/// The learning browsers' info panel: UISinglePanel shows one item, its description spoken through
/// Speach.
/// </summary>
public class UICognizeInfo : MonoBehaviour
{
    private static UICognizeInfo _Instance;

    public GameObject UISinglePanel;
    public TextToSpeech Speach;

    public static UICognizeInfo Instance()
    {
        if (_Instance == null)
        {
            _Instance = FindObjectOfType<UICognizeInfo>();
        }
        return _Instance;
    }

    public void StopSpeak()
    {
        Speach.StopSpeak();
    }
}
