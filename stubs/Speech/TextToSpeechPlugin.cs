// Stand-in for the Android Ultimate Plugin's text-to-speech (TextToSpeechPlugin): a plain stand-in, no audio.
// SpeakOut writes the utterance to standard output (Console.Out), one line, and queues it. Each frame the first
// queued utterance reports OnStartSpeech(utteranceId), and on the next frame OnEndSpeech(utteranceId); the next one
// starts on the frame after that. Initialize makes it ready at once and reports OnInit(1) on the next frame; SetLocale
// reports OnChangeLocale(1) on the next frame. ShutDownTextToSpeechService drops what is queued, without reports, until
// Initialize is called again. SpeakOut before Initialize reports OnErrorSpeech(utteranceId) on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TextToSpeechPlugin : MonoBehaviour
{
    private static TextToSpeechPlugin instance;
    private static readonly Queue<string> utterances = new Queue<string>();
    private static readonly Queue<string> failed = new Queue<string>();
    private static bool speaking;
    private static string speakingId;
    private static bool initialized;
    private static bool initPending;
    private static bool localePending;
    private static SpeechLocale locale;
    private static float pitch = 1f;
    private static float speechRate = 1f;

    public event Action<int> OnInit;
    public event Action<int> OnChangeLocale;
    public event Action<string> OnStartSpeech;
    public event Action<string> OnEndSpeech;
    public event Action<string> OnErrorSpeech;

    /// <summary>Host: the locale last set.</summary>
    public static SpeechLocale Locale
    {
        get { return locale; }
    }

    /// <summary>Host: the pitch last set (1 until set).</summary>
    public static float Pitch
    {
        get { return pitch; }
    }

    /// <summary>Host: the speech rate last set (1 until set).</summary>
    public static float SpeechRate
    {
        get { return speechRate; }
    }

    public static TextToSpeechPlugin GetInstance()
    {
        SpeechFrame.Ensure();
        if (instance == null)
        {
            instance = new GameObject("TextToSpeechPlugin").AddComponent<TextToSpeechPlugin>();
        }
        return instance;
    }

    public void SetDebug(int debug)
    {
    }

    public void Initialize()
    {
        initialized = true;
        initPending = true;
    }

    public bool isInitialized()
    {
        return initialized;
    }

    public void SetLocale(SpeechLocale locale)
    {
        TextToSpeechPlugin.locale = locale;
        localePending = true;
    }

    public void SetPitch(float pitch)
    {
        TextToSpeechPlugin.pitch = pitch;
    }

    public void SetSpeechRate(float speechRate)
    {
        TextToSpeechPlugin.speechRate = speechRate;
    }

    /// <summary>No music stream here: nothing to change.</summary>
    public void IncreaseMusicVolumeByValue(int volume)
    {
    }

    public void SpeakOut(string whatToSay, string utteranceId)
    {
        if (!initialized)
        {
            failed.Enqueue(utteranceId);
            return;
        }
        string line = (whatToSay ?? string.Empty).Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
        Console.Out.WriteLine(line);
        Console.Out.Flush();
        utterances.Enqueue(utteranceId);
    }

    public bool IsSpeaking()
    {
        return speaking || utterances.Count > 0;
    }

    public void ShutDownTextToSpeechService()
    {
        initialized = false;
        initPending = false;
        localePending = false;
        speaking = false;
        speakingId = null;
        utterances.Clear();
        failed.Clear();
    }

    public void RegisterBroadcastEvent()
    {
    }

    public void UnRegisterBroadcastEvent()
    {
    }

    internal static void Advance()
    {
        if (instance == null)
        {
            return;
        }
        TextToSpeechPlugin plugin = instance;
        if (initPending)
        {
            initPending = false;
            if (plugin.OnInit != null)
            {
                plugin.OnInit(1);
            }
        }
        if (localePending)
        {
            localePending = false;
            if (plugin.OnChangeLocale != null)
            {
                plugin.OnChangeLocale(1);
            }
        }
        while (failed.Count > 0)
        {
            string id = failed.Dequeue();
            if (plugin.OnErrorSpeech != null)
            {
                plugin.OnErrorSpeech(id);
            }
        }
        if (speaking)
        {
            string id = speakingId;
            speaking = false;
            speakingId = null;
            if (plugin.OnEndSpeech != null)
            {
                plugin.OnEndSpeech(id);
            }
        }
        else if (utterances.Count > 0)
        {
            speaking = true;
            speakingId = utterances.Dequeue();
            if (plugin.OnStartSpeech != null)
            {
                plugin.OnStartSpeech(speakingId);
            }
        }
    }

    internal static void ResetState()
    {
        instance = null;
        utterances.Clear();
        failed.Clear();
        speaking = false;
        speakingId = null;
        initialized = false;
        initPending = false;
        localePending = false;
        locale = default(SpeechLocale);
        pitch = 1f;
        speechRate = 1f;
    }
}
