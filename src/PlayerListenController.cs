using System;
using ICode;
using UnityEngine;

/// <summary>
/// The pet's side of the conversation. handle turns a recognised sentence into an action
/// (PlayerAction's routines, Repeat), an encyclopedia answer or an apology and speaks it;
/// TextToSpeech.OnEndSpeech then routes on the utterance id to DOAction, DOSubAction, EndOfSpeech
/// or a new listen.
/// </summary>
public class PlayerListenController : MonoBehaviour
{
    public delegate void StopAllAction();
    /// <summary>
    /// Raised by the stop button; Repeat ends its action when the status is Repeat.
    /// </summary>
    public static event StopAllAction StopAll;
    /// <summary>
    /// AIGLMicController plays its last recording back.
    /// </summary>
    public event Action RepeatVoiceDelegate;

    public static PlayerListenController main;

    public SpeechToText STT;
    public AIGLMicController _micctl;
    public PlayerAniController _Aniset;
    public ICodeBehaviour behaviour;
    public GameObject stopButton;
    /// <summary>
    /// Seconds an action plays before the pet says it is done.
    /// </summary>
    public float actionTime = 3f;

    public PlayerListenStatus currentStatus = PlayerListenStatus.Normal;
    public bool isSpeaking;
    public bool isDoAction;

    // TextToSpeech.OnEndSpeech takes the first id that matches, so these differ from each other and
    // from its literal ids ("Empty", "NoNetwork", "test-utteranceId").
    public string utteranceReplyId = "reply-utteranceId";
    public string storyId = "story-utteranceId";
    public string utteranceSubActionId = "subaction-utteranceId";
    public string wikiId = "wiki-utteranceId";
    public string repeatId = "repeat-utteranceId";

    private const string Sorry = "Sorry, I do not understand what you're saying!";

    // A word of the request, the PlayerAction routine it asks for, and the pet's reply.
    private static readonly string[,] requests =
    {
        { "brush", "BrushTeeth", "OK, I will brush my teeth!" },
        { "teeth", "BrushTeeth", "OK, I will brush my teeth!" },
        { "bath", "TakeBath", "OK, I will take a bath!" },
        { "eat", "ToEat", "Yummy, I will eat something!" },
        { "hungry", "ToEat", "Yummy, I will eat something!" },
        { "toilet", "ToRestroom", "OK, I will go to the restroom!" },
        { "restroom", "ToRestroom", "OK, I will go to the restroom!" }
    };
    // How an encyclopedia question starts; the rest of the sentence is its topic.
    private static readonly string[] questions = { "what is ", "what's ", "who is ", "tell me about " };

    private TextToSpeech tts;
    private PlayerAction playerAction;
    private Repeat repeat;
    private string actionMethod;

    void Awake()
    {
        main = this;
    }

    void Start()
    {
        tts = FindObjectOfType<TextToSpeech>();
        playerAction = GetComponent<PlayerAction>();
        repeat = GetComponent<Repeat>();
        playerAction.ListionController = this;
        repeat.ListionController = this;
    }

    public void SetPlayerObject(AIGLMicController micctl, PlayerAniController aniset)
    {
        _micctl = micctl;
        _Aniset = aniset;
    }

    public void handle(string text)
    {
        Debug.Log("handle: " + text);
        string said = text.ToLower().Trim().TrimEnd('?', '.', '!');
        // While repeating, what was heard is played back rather than answered.
        if (currentStatus == PlayerListenStatus.Repeat)
        {
            if (RepeatVoiceDelegate != null)
                RepeatVoiceDelegate();
            return;
        }
        foreach (string question in questions)
        {
            if (said.StartsWith(question))
            {
                isDoAction = true;
                WikiLoader.instance.getWikiInfo(Topic(said.Substring(question.Length)), PlayerPrefsKey.Locale, OnWikiInfo, 1);
                return;
            }
        }
        string[] words = said.Split(' ', ',');
        if (Array.IndexOf(words, "repeat") >= 0)
        {
            repeat.doAction();
            SpeekOut("OK, I will repeat what you say!", true, repeatId);
            return;
        }
        for (int i = 0; i < requests.GetLength(0); i++)
        {
            if (Array.IndexOf(words, requests[i, 0]) >= 0)
            {
                actionMethod = requests[i, 1];
                SpeekOut(requests[i, 2], true, utteranceReplyId);
                return;
            }
        }
        SpeekOut(Sorry, true, "test-utteranceId");
    }

    private static string Topic(string text)
    {
        string topic = text.Trim();
        foreach (string article in new[] { "a ", "an ", "the " })
        {
            if (topic.StartsWith(article))
                topic = topic.Substring(article.Length);
        }
        return topic;
    }

    private void OnWikiInfo(string info)
    {
        SpeekOut(info == "wiki_parse_no_data_error" ? Sorry : info, true, wikiId);
    }

    /// <summary>
    /// With talk, the recognizer stops and the pet's talk flag is set while it speaks.
    /// </summary>
    public void SpeekOut(string text, bool talk, string utteranceId)
    {
        if (talk)
            tts.SpeakOut(text, utteranceId);
        else
            tts.SpeakOutNormal(text, utteranceId);
    }

    /// <summary>
    /// After the reply: the pet plays the action and its routine, and says it is done after
    /// actionTime.
    /// </summary>
    public void DOAction()
    {
        isDoAction = true;
        playerAction.doAction();
        playerAction.doMethodByName(actionMethod);
        Invoke("EndOfAction", actionTime);
    }

    private void EndOfAction()
    {
        SpeekOut("I have done it!", true, utteranceSubActionId);
    }

    /// <summary>
    /// After the pet said it is done: back to idle and, with Google STT, listening again (Baidu STT
    /// listens again through EndOfSpeech).
    /// </summary>
    public void DOSubAction()
    {
        playerAction.SetIdleState();
        isDoAction = false;
        if (_micctl.currentSttType == AIGLMicController.STTType.GoogleSTT)
            STT.StartListeningNoBeep();
    }

    /// <summary>
    /// The microphone controller's status goes to NONE, so AIGLIptController starts listening.
    /// </summary>
    public void EndOfSpeech()
    {
        _micctl.PlayerLCon_EndOfSpeech();
    }

    public void SpeechTimeoutReaction()
    {
        if (!isSpeaking)
            STT.StartListeningNoBeep();
    }

    public void SetStopButtonState(bool show)
    {
        stopButton.SetActive(show);
    }

    /// <summary>
    /// The stop button: leaves Repeat and listens for sentences again.
    /// </summary>
    public void OnStopClick()
    {
        if (StopAll != null)
            StopAll();
        currentStatus = PlayerListenStatus.Normal;
        repeat.SetIdleState();
        if (_micctl.currentSttType == AIGLMicController.STTType.BaiduSTT)
        {
            EndOfSpeech();
        }
        else
        {
            _micctl.MStop();
            STT.StartListeningNoBeep();
        }
    }
}
