using UnityEngine;

/// <summary>
/// The English lesson's SpeechToText (Google STT). There is no PlayerListenController here: what
/// the child said is spoken back by the lesson ("PlayerReSpeak"), and TextToSpeech calls
/// StartListeningNoBeep when that ends; hearing nothing listens again.
/// </summary>
public class DialogueSpeechToText : MonoBehaviour
{
    public EnglishStudyManager esm;

    private SpeechPlugin speechPlugin;

    void Start()
    {
        speechPlugin = SpeechPlugin.GetInstance();
        speechPlugin.Init();
        speechPlugin.onResults += onResults;
        speechPlugin.onError += onError;
        Invoke("StartListeningNoBeep", 2f);
    }

    void OnDestroy()
    {
        speechPlugin.onResults -= onResults;
        speechPlugin.onError -= onError;
        speechPlugin.StopListening();
    }

    public void StartListeningNoBeep()
    {
        speechPlugin.EnableBeep(false);
        speechPlugin.StartListeningWithHackExtraLanguage(5, PlayerPrefsKey.Locale);
    }

    private void onResults(string data)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            EnglishDialogue.isPlayerSpeaking = true;
            esm.Texttospeech(data.Split(',')[0]);
        });
    }

    private void onError(int data)
    {
        SpeechRecognizerError error = (SpeechRecognizerError)data;
        if (error == SpeechRecognizerError.ERROR_NO_MATCH || error == SpeechRecognizerError.ERROR_SPEECH_TIMEOUT)
            AUP.Dispatcher.GetInstance().InvokeAction(StartListeningNoBeep);
    }
}
