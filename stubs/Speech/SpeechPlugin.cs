// Stand-in for the Android Ultimate Plugin's speech recognizer (SpeechPlugin): a plain stand-in, no audio.
// It "hears" the lines the host gives it (Hear) and the failures the host asks for (Fail), one per listening session,
// in the order given. A session: StartListeningWithHackExtraLanguage; on the next frame onReadyForSpeech; on a later
// frame, if a line is waiting, onBeginningOfSpeech, onEndOfSpeech and onResults(line), or onError(code) for a waiting
// failure; with nothing waiting after timeOut seconds (Time.unscaledTime, device time), onError(ERROR_NO_MATCH). Each session ends there.
// Cancel, StopListening and StopCancel end a session silently; what is waiting stays for the next one.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpeechPlugin : MonoBehaviour
{
    private sealed class Outcome
    {
        public string line;
        public SpeechRecognizerError error;
    }

    private static SpeechPlugin instance;
    private static readonly Queue<Outcome> outcomes = new Queue<Outcome>();
    private static bool listening;
    private static bool readyReported;
    private static float listenStart;
    private static float listenTimeout;

    public event Action<string> onReadyForSpeech;
    public event Action<string> onBeginningOfSpeech;
    public event Action<string> onEndOfSpeech;
    public event Action<int> onError;
    public event Action<string> onResults;
    public event Action<string> onPartialResults;

    /// <summary>
    /// Host: queues a spoken line; a listening session reports it as its result. Commas are dropped, since src
    /// reads the result as comma-separated candidates and takes the first. A blank line is heard as no match.
    /// Safe to call from any thread.
    /// </summary>
    public static void Hear(string line)
    {
        SpeechFrame.Ensure();
        lock (outcomes)
        {
            outcomes.Enqueue(new Outcome { line = line ?? string.Empty });
        }
    }

    /// <summary>Host: queues a failure; a listening session reports it through onError.</summary>
    public static void Fail(SpeechRecognizerError error)
    {
        SpeechFrame.Ensure();
        lock (outcomes)
        {
            outcomes.Enqueue(new Outcome { error = error });
        }
    }

    /// <summary>Host: true while a listening session is open.</summary>
    public static bool IsListening
    {
        get { return listening; }
    }

    public static SpeechPlugin GetInstance()
    {
        SpeechFrame.Ensure();
        if (instance == null)
        {
            instance = new GameObject("SpeechPlugin").AddComponent<SpeechPlugin>();
        }
        return instance;
    }

    public void SetDebug(int debug)
    {
    }

    public void Init()
    {
    }

    public bool CheckSpeechRecognizerSupport()
    {
        return true;
    }

    public void EnableBeep(bool enable)
    {
    }

    public void EnableModal(bool enable)
    {
    }

    public void EnablePartialResult(bool enable)
    {
    }

    public void StartListeningWithHackExtraLanguage(int timeOut, string locale)
    {
        listening = true;
        readyReported = false;
        listenStart = Time.unscaledTime;
        listenTimeout = timeOut;
    }

    public void StopListening()
    {
        listening = false;
    }

    public void Cancel()
    {
        listening = false;
    }

    public void StopCancel()
    {
        listening = false;
    }

    internal static void Advance()
    {
        if (!listening || instance == null)
        {
            return;
        }
        SpeechPlugin plugin = instance;
        if (!readyReported)
        {
            readyReported = true;
            Raise(plugin.onReadyForSpeech, "onReadyForSpeech");
            return;
        }
        Outcome outcome = null;
        lock (outcomes)
        {
            if (outcomes.Count > 0)
            {
                outcome = outcomes.Dequeue();
            }
        }
        if (outcome == null)
        {
            if (Time.unscaledTime - listenStart >= listenTimeout)
            {
                listening = false;
                RaiseError(plugin, SpeechRecognizerError.ERROR_NO_MATCH);
            }
            return;
        }
        listening = false;
        if (outcome.line == null)
        {
            RaiseError(plugin, outcome.error);
            return;
        }
        string text = outcome.line.Replace(",", string.Empty).Trim();
        if (text.Length == 0)
        {
            RaiseError(plugin, SpeechRecognizerError.ERROR_NO_MATCH);
            return;
        }
        Raise(plugin.onBeginningOfSpeech, "onBeginningOfSpeech");
        Raise(plugin.onEndOfSpeech, "onEndOfSpeech");
        Raise(plugin.onResults, text);
    }

    private static void Raise(Action<string> handler, string data)
    {
        if (handler != null)
        {
            handler(data);
        }
    }

    private static void RaiseError(SpeechPlugin plugin, SpeechRecognizerError error)
    {
        if (plugin.onError != null)
        {
            plugin.onError((int)error);
        }
    }

    internal static void ResetState()
    {
        instance = null;
        listening = false;
        readyReported = false;
        lock (outcomes)
        {
            outcomes.Clear();
        }
    }
}
