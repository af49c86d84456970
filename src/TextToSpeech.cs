/*
 * Drives a native text-to-speech plugin and coordinates it with speech recognition through
 * PlayerListenController. Awake initialises the plugin and subscribes its callbacks. Start caches
 * the controller and applies the saved locale, pitch and rate. SpeakOut stops GoogleSTT listening
 * and starts the talk animation before speaking. OnEndSpeech then matches the finished utterance
 * id to continue the conversation: it runs an action, tells the next story, runs a sub action or
 * restarts recognition. Without a controller, an EnglishGLMicController restarts listening after
 * the "PlayerReSpeak" utterance.
 */
using UnityEngine;
using System;
public class TextToSpeech : MonoBehaviour
{
    private const string TAG = "[TextToSpeech]: ";

    private TextToSpeechPlugin textToSpeechPlugin;

    private PlayerListenController controller;

    public delegate  void storydelegate();
    /// <summary>
    /// Raised when the utterance whose id equals controller.storyId finishes; because the event is
    /// static, its subscribers are shared by every instance.
    /// </summary>
    public static event storydelegate tellnextstroy;

    // Use this for initialization
    void Awake()
    {
        textToSpeechPlugin = TextToSpeechPlugin.GetInstance();
        textToSpeechPlugin.SetDebug(0);
        textToSpeechPlugin.Initialize();
        textToSpeechPlugin.OnInit += OnInit;
        textToSpeechPlugin.OnChangeLocale += OnSetLocale;
        textToSpeechPlugin.OnStartSpeech += OnStartSpeech;
        textToSpeechPlugin.OnEndSpeech += OnEndSpeech;
        textToSpeechPlugin.OnErrorSpeech += OnErrorSpeech;
    }

    void Start(){
        controller = PlayerListenController.main;
        InitSettingsValue();


    }

    private void InitSettingsValue()
    {
        if (controller)
        {
            // With a controller, the locale is the int saved under TTS_Locale cast to
            // SpeechLocale, or 0 if unset; without one it is fixed to ENGLISH. Pitch and rate
            // default to 1.
            OnLocaleSliderChange((SpeechLocale)PlayerPrefs.GetInt(PlayerPrefsKey.TTS_Locale, 0));
        }
        else
        {
            OnLocaleSliderChange(SpeechLocale.ENGLISH);
        }
        OnPitchSliderChange(PlayerPrefs.GetFloat(PlayerPrefsKey.TTS_Pitch, 1f));
        OnSpeechRateSliderChange(PlayerPrefs.GetFloat(PlayerPrefsKey.TTS_Rate, 1f));
    }

    

    public void OnLocaleSliderChange(SpeechLocale locale)
    {
        UpdateSpeechLocaleSetting(locale);
    }

    private void UpdateSpeechLocaleSetting(SpeechLocale locale)
    {
       

        UpdateLocale(locale);
        
    }

    public void OnPitchSliderChange(float pitch)
    {
        UpdatePitchSetting(pitch);
    }

    private void UpdatePitchSetting(float pitch)
    {
       
        UpdatePitch(pitch);
       
    }

    public void OnSpeechRateSliderChange(float speechRate)
    {
        UpdateSpeechRateSetting(speechRate);
    }

    private void UpdateSpeechRateSetting(float speechRate)
    {

        
        UpdateSpeechRate(speechRate);
       
    }

    public void OnVolumeSliderChange(float volume)
    {
        UpdateVolumeSetting(volume);
    }

    private void UpdateVolumeSetting(float volume)
    {


        // volume is a fraction scaled to 1..15: 0.5 gives 7.5, which the cast turns into 7; 0
        // clamps to 1, and anything above 1 clamps to 15.
        UpdateVolume((int)Mathf.Clamp(volume * 15f, 1f, 15f));
    }

    /// <summary>
    /// If the plugin is not initialised nothing is spoken and restartListen runs instead, so
    /// recognition resumes even without an end-of-speech callback. With a controller, _micctl and
    /// _Aniset are used without checks, so both must be set.
    /// </summary>
    public void SpeakOut(string str,string utteranceId="test-utteranceId"){
        if (textToSpeechPlugin.isInitialized())
        {
            Debug.Log(TAG + "-SpeakOut-----");
            if (controller != null)
            {
                if(controller._micctl.currentSttType==AIGLMicController.STTType.GoogleSTT)
                {
                    controller.STT.StopListening();
                }
                controller._Aniset.SetTalkState(true);
            }
            textToSpeechPlugin.SpeakOut(str,utteranceId);
        }
        else
        {
            restartListen();
        }
    }

	/// <summary>
	/// Speaks without touching recognition, the talk animation or controller state; it does nothing
	/// before initialisation.
	/// </summary>
	public void SpeakOutNormal(string str,string utteranceId="test-utteranceId"){
		if (textToSpeechPlugin.isInitialized())
		{
			textToSpeechPlugin.SpeakOut(str,utteranceId);
		}

	}

    public void StopSpeak()
    {
        textToSpeechPlugin.ShutDownTextToSpeechService();
    }

    /// <summary>
    /// Broadcast registration follows the pause state, but only once the plugin is initialised.
    /// </summary>
    void OnApplicationPause(bool val)
    {
        if (textToSpeechPlugin != null && textToSpeechPlugin.isInitialized())
        {
            if (val)
            {
                textToSpeechPlugin.UnRegisterBroadcastEvent();
            }
            else
            {
                textToSpeechPlugin.RegisterBroadcastEvent();
            }
        }
    }
    private void UpdateLocale(SpeechLocale locale)
    {

        if(textToSpeechPlugin)textToSpeechPlugin.SetLocale(locale);
       

    }

    private void UpdatePitch(float pitch)
    {
       
        textToSpeechPlugin.SetPitch(pitch);
    }

    private void UpdateSpeechRate(float speechRate)
    {
        textToSpeechPlugin.SetSpeechRate(speechRate);
    }

    private void UpdateVolume(int volume)
    {
        textToSpeechPlugin.IncreaseMusicVolumeByValue(volume);
    }

    /// <summary>
    /// Only when status equals 1 are pitch and rate reapplied from PlayerPrefs; the US locale is
    /// set only when there is no controller.
    /// </summary>
    private void OnInit(int status)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {

            Debug.Log(TAG + "OnInit status: " + status);
            if (status == 1)
            {
                if (controller == null)
                {
                    UpdateLocale(SpeechLocale.US);
                }
                UpdatePitch(PlayerPrefs.GetFloat(PlayerPrefsKey.TTS_Pitch, 1f));
                UpdateSpeechRate(PlayerPrefs.GetFloat(PlayerPrefsKey.TTS_Rate, 1f));
            }
        });
    }

    private void OnSetLocale(int status)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            Debug.Log(TAG + "OnSetLocale status: " + status);
        });
    }

    public bool IsSpeaking()
    {
        return textToSpeechPlugin.IsSpeaking();
    }

    /// <summary>
    /// Runs inline rather than through the dispatcher. The isSpeaking flag set here blocks the
    /// no-match restart in SpeechToText.onError and the GoogleSTT restart in restartListen until
    /// end or error clears it.
    /// </summary>
    private void OnStartSpeech(string utteranceId)
    {
        Debug.Log(TAG+"======333==OnStartSpeech===");
        if(controller!=null)
        {
            controller.isSpeaking=true;
        }
    }

    /// <summary>
    /// The branches compare the id, in order, with the controller's reply, story, sub action and
    /// wiki ids, the literals "Empty" and "NoNetwork", and repeatId. The first match wins, and any
    /// unmatched id falls through to restartListen. isSpeaking and the talk animation are cleared
    /// before the branches run.
    /// </summary>
    private void OnEndSpeech(string utteranceId)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            if(controller!=null)
            {
                controller.isSpeaking=false;
                controller._Aniset.SetTalkState(false);
                    if(utteranceId == controller.utteranceReplyId)
                    {
                        controller.DOAction();
                    } 
                    else if (utteranceId == controller.storyId)
                    {
                        if(tellnextstroy!=null)
                        {
                            tellnextstroy();
                        }

                    }
                    else if (utteranceId == controller.utteranceSubActionId)
                    {
                        controller.DOSubAction();
                        if (controller._micctl.currentSttType == AIGLMicController.STTType.BaiduSTT)
                        {
                            controller.EndOfSpeech();
                        }
                    }else if(utteranceId == controller.wikiId)
                    {
                        // Sets "Reply" to 0 and clears isDoAction before restarting, because
                        // StartListeningNoBeep returns early while isDoAction is true.
                        controller.behaviour.stateMachine.SetVariable("Reply", 0);
                        controller.isDoAction = false;
                        restartListen();   
                    }
                    else if (utteranceId == "Empty")
                    {
                        if (controller._micctl.currentSttType == AIGLMicController.STTType.BaiduSTT)
                        {
                            controller.EndOfSpeech();
                        }
                    }
                else if (utteranceId == "NoNetwork")
                    {
                        controller.currentStatus = PlayerListenStatus.Repeat;
                        controller.SetStopButtonState(true);
                    }
                    else if (utteranceId == controller.repeatId)
                    {
                        controller.currentStatus = PlayerListenStatus.Repeat;
                        controller.SetStopButtonState(true);
                        if (controller._micctl.currentSttType == AIGLMicController.STTType.BaiduSTT)
                        {
                            controller.EndOfSpeech();
                        }
                    }
                    else
                    {
                        restartListen(); 
                    }
            }
            else
            {
                Debug.Log("------English----");
                EnglishGLMicController em=GameObject.FindObjectOfType<EnglishGLMicController>();
                // Only "PlayerReSpeak" restarts listening here: BaiduSTT through
                // MStartListen(0.3f), GoogleSTT through esm.stt.
                if(em&&utteranceId.Equals("PlayerReSpeak"))
                {
                    if(em.currentSttType==EnglishGLMicController.STTType.BaiduSTT)
                    {
                        em.MStartListen(0.3f);
                    }
                    else if(em.currentSttType==EnglishGLMicController.STTType.GoogleSTT)
                    {
                        em.esm.stt.StartListeningNoBeep();
                    }

                }
            }
           
        });
    }


   /// <summary>
   /// Resumes recognition for the active STT type. GoogleSTT restarts only while nothing is
   /// speaking, and BaiduSTT goes through controller.EndOfSpeech. Once a controller exists, the
   /// stop button state is set to false either way.
   /// </summary>
   private void restartListen(){
       if(controller==null)
       {
           return;
       }
        if(controller._micctl)
        {
            if(controller._micctl.currentSttType==AIGLMicController.STTType.GoogleSTT && !controller.isSpeaking)
            {
                controller.STT.StartListeningNoBeep();
            }
            if(controller._micctl.currentSttType==AIGLMicController.STTType.BaiduSTT)
            {
                controller.EndOfSpeech();
            }
        }
      controller.SetStopButtonState(false);
   }

    private void OnErrorSpeech(string utteranceId)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            if (controller != null)
            {
                controller.isSpeaking = false;
            }
            UpdateStatus("Error Speech...");
            Debug.Log(TAG + "OnErrorSpeech utteranceId: " + utteranceId);
        });
    }

    /// <summary>
    /// Has no body, so the text OnErrorSpeech passes here goes nowhere; only its log line records
    /// the error.
    /// </summary>
    private void UpdateStatus(string status)
    {

    }

    /// <summary>
    /// Removes the five handlers added in Awake and then shuts the speech service down.
    /// </summary>
    void OnDestroy()
    {
        textToSpeechPlugin.OnInit -= OnInit;
        textToSpeechPlugin.OnChangeLocale -= OnSetLocale;
        textToSpeechPlugin.OnStartSpeech -= OnStartSpeech;
        textToSpeechPlugin.OnEndSpeech -= OnEndSpeech;
        textToSpeechPlugin.OnErrorSpeech -= OnErrorSpeech;
        textToSpeechPlugin.ShutDownTextToSpeechService();
    }
}
