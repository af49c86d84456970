/*
 * Wraps a native speech recognizer plugin. Start gets the plugin singleton, initialises it,
 * subscribes six callbacks and schedules a first no-beep listening session two seconds later. Each
 * callback queues its work through AUP.Dispatcher's InvokeAction and then updates labels or the
 * shared PlayerListenController, whose isDoAction, isSpeaking and mic controller state decide
 * whether listening may start. Final results go to controller.handle. Errors set speechError and
 * may trigger a timeout reaction, a spoken network notice or an immediate restart.
 */
using UnityEngine;
using System;

public class SpeechToText : MonoBehaviour
{
    private const string TAG = "[SpeechToText]: ";

    private  SpeechPlugin speechPlugin;

    public UILabel resultText;

    public UILabel partialResultText;

    public UILabel statusText;

	/// <summary>
	/// True after any recognizer error until the next ready-for-speech callback clears it.
	/// </summary>
	public bool speechError;

    /// <summary>
    /// Taken from PlayerListenController.main in Start; StartListeningNoBeep and onError use it
    /// without a null check, so main must be set by then.
    /// </summary>
    private PlayerListenController controller;

    // Use this for initialization
    void Start()
    {
        speechPlugin = SpeechPlugin.GetInstance();
        speechPlugin.SetDebug(0);
        speechPlugin.Init();
        AddSpeechPluginListener();
        controller=PlayerListenController.main;
        // Invoke finds the method by its name string, so renaming StartListeningNoBeep requires
        // changing this string too.
        Invoke("StartListeningNoBeep",2f);

    }        
        
    /// <summary>
    /// Pausing (val true) drops the subscriptions and resuming adds them back, so plugin callbacks
    /// are not handled while the app is paused.
    /// </summary>
    void OnApplicationPause(bool val)
    {
        if (speechPlugin != null)
        {
            if (val)
            {
                RemoveSpeechPluginListener();
            }
            else
            {
                AddSpeechPluginListener();
            }
        }
    }

    /// <summary>
    /// Each += adds another delegate, so running this twice without RemoveSpeechPluginListener in
    /// between would deliver every callback twice.
    /// </summary>
    private void AddSpeechPluginListener()
    {
        if (speechPlugin != null)
        {
            Debug.Log(TAG + "-----AddSpeechPluginListener--------");
            speechPlugin.onReadyForSpeech += onReadyForSpeech;
            speechPlugin.onBeginningOfSpeech += onBeginningOfSpeech;
            speechPlugin.onEndOfSpeech += onEndOfSpeech;
            speechPlugin.onError += onError;
            speechPlugin.onResults += onResults;
            speechPlugin.onPartialResults += onPartialResults;
        }
    }

    private void RemoveSpeechPluginListener()
    {
        if (speechPlugin != null)
        {
            speechPlugin.onReadyForSpeech -= onReadyForSpeech;
            speechPlugin.onBeginningOfSpeech -= onBeginningOfSpeech;
            speechPlugin.onEndOfSpeech -= onEndOfSpeech;
            speechPlugin.onError -= onError;
            speechPlugin.onResults -= onResults;
            speechPlugin.onPartialResults -= onPartialResults;
        }
    }

    /// <summary>
    /// Returns early when the controller is busy with an action, or when a mic controller exists
    /// and its STT type is not GoogleSTT. isSpeaking is reset to false before the support check,
    /// even on a device that turns out unsupported. The session uses a timeout of 5 and the locale
    /// stored in PlayerPrefsKey.Locale.
    /// </summary>
    public void StartListeningNoBeep()
    {
        if (controller.isDoAction)
        {
            return;
        }
        if(controller._micctl&&controller._micctl.currentSttType!=AIGLMicController.STTType.GoogleSTT)
        {
            return;
        }
        bool result = speechPlugin.CheckSpeechRecognizerSupport();
        controller.isSpeaking=false;
        if (result)
        {
            Debug.Log(TAG + "-----StartListeningNoBeep--------");
            speechPlugin.EnableBeep(false);
            speechPlugin.EnablePartialResult(true);
            int timeOut = 5;
            speechPlugin.StartListeningWithHackExtraLanguage(timeOut, PlayerPrefsKey.Locale);
            
        }
        else
        {
            Debug.Log(TAG + "Speech Recognizer not supported by this Android device ");
        }
    }

    /// <summary>
    /// Cancel reaches the plugin only when the device reports recognizer support; the log line runs
    /// either way.
    /// </summary>
    public void CancelSpeech()
    {
        if (speechPlugin != null)
        {
            bool result = speechPlugin.CheckSpeechRecognizerSupport();
            if (result)
            {
                speechPlugin.Cancel();
            }
        }
        Debug.Log(TAG + " call CancelSpeech..  " );
    }

 
    public void StopListening()
    {
        if (speechPlugin != null)
        {
            speechPlugin.EnableBeep(false);
            speechPlugin.StopListening();
        }
        Debug.Log(TAG + " StopListening...  " );
    }

    public void StopCancel()
    {
        if (speechPlugin != null)
        {
            speechPlugin.StopCancel();
        }
        Debug.Log(TAG + " StopCancel...  " );
    }

    void OnDestroy()
    {
        RemoveSpeechPluginListener();
        speechPlugin.StopListening();
    }

    private void UpdateStatus(string status)
    {
        if (statusText != null)
        {
            statusText.text = string.Format("Status: {0}", status);
        }
    }

    private void onReadyForSpeech(string data)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
				speechError=false;
                if (speechPlugin != null)
                {
                    speechPlugin.EnableModal(false);
                }
                UpdateStatus(data.ToString());

        });
    }

    private void onBeginningOfSpeech(string data)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            UpdateStatus(data.ToString());
        });

    }

    private void onEndOfSpeech(string data)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            Debug.Log(TAG+"STT    EndOfSpeech");
            UpdateStatus(data.ToString());

        });

    }

    /// <summary>
    /// The int code is cast to SpeechRecognizerError, and only three codes act. A speech timeout
    /// goes to the controller. With no match, listening restarts at once unless the controller is
    /// speaking, so silence loops back into listening. A network error speaks a notice. Every other
    /// code only updates the status.
    /// </summary>
    private void onError(int data)
    {
		

        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            var error = (SpeechRecognizerError)data;
            UpdateStatus(error.ToString());
			speechError=true;
            switch (error)
            {
                case SpeechRecognizerError.ERROR_SPEECH_TIMEOUT:

                    controller.SpeechTimeoutReaction();
                    break;
                case SpeechRecognizerError.ERROR_NO_MATCH:
                    if (!controller.isSpeaking)
                    { 
                         StartListeningNoBeep();
                    }
					break;
                case SpeechRecognizerError.ERROR_NETWORK:
                    // The utterance id "NoNetwork" is matched in TextToSpeech.OnEndSpeech, which
                    // puts the controller into Repeat status when this notice finishes.
                    controller.SpeekOut("Please connect to the network! Before that I will repeat your words.",true,"NoNetwork");
                    break;
                case SpeechRecognizerError.ERROR_AUDIO:
                    break;

                case SpeechRecognizerError.ERROR_CLIENT:
                    break;
                case SpeechRecognizerError.ERROR_INSUFFICIENT_PERMISSIONS:
                    break;
                case SpeechRecognizerError.ERROR_NETWORK_TIMEOUT:
                    break;
                case SpeechRecognizerError.ERROR_RECOGNIZER_BUSY:
                    break;
                case SpeechRecognizerError.ERROR_SERVER:
                    break;

                default:
                    break;
            }
        });

    }

    /// <summary>
    /// data is a comma-separated list of candidates, and only the first is passed to
    /// controller.handle. Split always yields at least one element: "hello,yellow" gives "hello",
    /// while an empty string gives an empty result and handle is skipped.
    /// </summary>
    private void onResults(string data)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            string[] results = data.Split(',');
            Debug.Log(TAG + " result length " + results.Length);
            foreach (string possibleResults in results)
            {
                Debug.Log(TAG + " possibleResults " + possibleResults);
            }

            string result = results.GetValue(0).ToString();

            if (!string.IsNullOrEmpty(result) && controller != null)
            {
                controller.handle(result);
            }


            if (resultText != null)
            {
                resultText.text = string.Format("Result: {0}", result);
            }
        });

    }

    /// <summary>
    /// Partial results are split the same way but are only displayed, using the first candidate,
    /// and only when partialResultText is assigned.
    /// </summary>
    private void onPartialResults(string data)
    {
        AUP.Dispatcher.GetInstance().InvokeAction(() =>
        {
            if (partialResultText != null)
            {
                string[] results = data.Split(',');
                Debug.Log(TAG + " partial result length " + results.Length);
                foreach (string possibleResults in results)
                {
                    Debug.Log(TAG + "partial possibleResults " + possibleResults);
                }

                string result = results.GetValue(0).ToString();

                 partialResultText.text = string.Format("Partial Result: {0}", result);
            }
        });
    }
}
