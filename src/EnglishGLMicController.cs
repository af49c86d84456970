using UnityEngine;

/// <summary>
/// The English lesson's AIGLMicController. There is no PlayerListenController here: it steps
/// itself from listening to recording to Baidu recognition, the lesson speaks back what the child
/// said ("PlayerReSpeak"), and TextToSpeech calls MStartListen when that ends.
/// </summary>
public class EnglishGLMicController : AIGLMicController
{
    public EnglishStudyManager esm;

    void Start()
    {
        if (AudioSouceSet == null)
            AudioSouceSet = GetComponent<AudioSource>();
        if (baiduStt == null)
            baiduStt = GetComponent<BaiduSTT>();
        baiduStt.STTResultDeleget += BaiduStt_STTResultDeleget;
        baiduStt.STTFailedResultDeleget += BaiduStt_STTFailedResultDeleget;
        if (currentSttType == STTType.BaiduSTT)
            MStartListen();
    }

    void LateUpdate()
    {
        if (IsFromListenToRecord())
        {
            EnglishDialogue.isPlayerSpeaking = true;
            MStartRecord();
        }
        else if (IsFromRecordToPlay())
        {
            MStartPlay();
        }
    }

    /// <summary>
    /// The recording always goes to the recognizer.
    /// </summary>
    public override bool isRepeat()
    {
        return false;
    }

    private void BaiduStt_STTResultDeleget(string text)
    {
        if (text == string.Empty)
            MStartListen();
        else
            esm.Texttospeech(text);
    }

    private void BaiduStt_STTFailedResultDeleget()
    {
        MStartListen();
    }
}
