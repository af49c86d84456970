using UnityEngine;

/// <summary>
/// The English lesson's dialogue. isPlayerSpeaking is true from the moment the child starts speaking
/// until the lesson speaks again (EnglishStudyManager.SpeakOut).
/// </summary>
public class EnglishDialogue : MonoBehaviour
{
    public static bool isPlayerSpeaking;
}
