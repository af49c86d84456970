/*
 * Captures a spoken utterance from the microphone with a four-state machine (NONE, LISTEN, RECORD,
 * PLAY). It then either plays the utterance back or hands the samples to a speech-to-text
 * component. Update measures the peak level of the newest samples, advances timers and tracks
 * ring-buffer positions. The IsFrom predicates report when a change is due, and an outside driver
 * calls the MStart methods to make it. Recording backs up half a second into the looping listen
 * clip, and playback first rotates the captured span to the clip's start. A debug overlay exposes
 * thresholds and manual transitions.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AIGLMicController : MonoBehaviour
{

    public enum StatusEnum
    {
        NONE = 0,
        LISTEN,
        RECORD,
        PLAY
    };

    /*Read Only!*/public float _AvgVol;
    /*Read Only!*/public float _AvgVol_Dragged;

    /*Read Only!*/public float _TalkValNormal;/*      从 TalkMinBound 到 TalkMaxBound 之间正则化到0~1*/

    /// <summary>
    /// Silence countdown while recording. Update resets it to _AvgVol_DurationStart whenever the
    /// level is above _RecEndThre and otherwise subtracts the frame time. Reaching zero makes
    /// IsFromRecordToPlay true.
    /// </summary>
    [SerializeField] public float _AvgVol_Duration = 1.0f; /*		剩余 可记录/Rec 时长*/
    [SerializeField] public float _AvgVol_DurationStart = 0.8f;   /* 		初始值*/
    /*Read Only!*/public float _TalkMinBound, _TalkMaxBound = 0.1f;/* 		记录-《过程中的当前最小值，记录-》过程中的当前最大值*/
    /// <summary>
    /// The start threshold sits above the end threshold. With the defaults, a peak of 0.10 starts
    /// recording, and only peaks at or below 0.05 run down the silence countdown.
    /// </summary>
    [SerializeField] public float _RecEndThre = 0.05f;  // 	声音 记录 结束
    [SerializeField] public float _RecStaThre = 0.10f; // 	声音 记录 开始

    /// <summary>
    /// Sample rate in Hz. MStartRecord also uses it as a sample count: half of it is half a second
    /// of audio.
    /// </summary>
    [SerializeField] public int _Mic_Rec_Freq = 10000;
    /// <summary>
    /// Clip length in seconds, so the clip holds _Mic_Max_Rec_Sec * _Mic_Rec_Freq samples (150000
    /// with the defaults).
    /// </summary>
    [SerializeField] public int _Mic_Max_Rec_Sec = 15;

    /*Read Only!*/public float _Had_Lis_Secs;
    /*Read Only!*/public float _Had_Rec_Secs;
    /*Read Only!*/public float _Had_Ply_Secs;

    /// <summary>
    /// Window used for level measurement. At 10000 Hz, 256 samples is about 25.6 ms.
    /// </summary>
    float[] m_dataForCalAvgVol = new float[256];

    /*Read Only!*/public StatusEnum _Status;
    /*Read Only!*/public AudioSource AudioSouceSet;
    /*Read Only!*/private float m_delay_listen;
    /*Read Only!*/private int m_rec_start_pos;
    /*Read Only!*/private int m_rec_end_pos;

    public bool _dbgMode = true;
    private string m_dbg_log_str = string.Empty;
    private Vector2 m_dbg_gui_scrollPos = Vector2.zero;

    /// <summary>
    /// Decides what happens to a finished recording when isRepeat is false.
    /// </summary>
    public STTType currentSttType = STTType.GoogleSTT;
    public bool hasAI = false;
    public PlayerListenController playerLCon;
    public BaiduSTT baiduStt;
    public enum STTType {
        Nune,
        GoogleSTT,
        BaiduSTT
    }

    /// <summary>
    /// Returns the peak absolute sample of the newest window, not a mean. _AvgVol_Dragged follows
    /// rises at once but falls by Time.deltaTime per frame. For example, a peak of 0.4 followed by
    /// silence falls to about 0.2 after 0.2 s.
    /// </summary>
    float CalAvgVol()
    {
        int _datLen = m_dataForCalAvgVol.Length;

        switch (_Status)
        {
            case StatusEnum.NONE:
                _AvgVol = 0f;

                _AvgVol_Dragged = 0f;

                return _AvgVol;
            case StatusEnum.LISTEN:
            case StatusEnum.RECORD:

                // Reads the 256 samples just behind the mic write position. At position 150,
                // readStart is -106, so the code reads 150 samples from index 0.
                int readStart = Microphone.GetPosition(null) - m_dataForCalAvgVol.Length;

                if (readStart < 0)
                { _datLen += readStart; readStart = 0; }

                // With no device, the buffer keeps whatever it held last frame.
                if (Microphone.devices.Length > 0)

                    AudioSouceSet.clip.GetData(m_dataForCalAvgVol, readStart);
                break;
            case StatusEnum.PLAY:

                // During playback the level comes from the AudioSource output rather than the
                // clip.
                AudioSouceSet.GetOutputData(m_dataForCalAvgVol, 0);
                break;
        }

        float _AvgVol_tmp = 0f;

        // With 100 or fewer valid samples the peak stays 0.
        if (_datLen > 100)
        {
            for (int i = 0; i < _datLen; ++i)
            {
                if (_AvgVol_tmp < Mathf.Abs(m_dataForCalAvgVol[i]))
                    _AvgVol_tmp = Mathf.Abs(m_dataForCalAvgVol[i]);
            }
        }

        if (_AvgVol_Dragged > _AvgVol_tmp)
            _AvgVol_Dragged -= Time.deltaTime;
        else
            _AvgVol_Dragged = _AvgVol_tmp;

        if (_AvgVol_Dragged < 0f)
            _AvgVol_Dragged = 0f;

        _AvgVol = _AvgVol_tmp;
        return _AvgVol;
    }
    public void MStop()
    {
        if (_Status != StatusEnum.NONE)
            MStartNone();
    }

    /// <summary>
    /// Ends the mic and releases its clip. Any exception from Destroy is swallowed.
    /// </summary>
    public void MStartNone()
    {
        _Status = StatusEnum.NONE;
        _AvgVol = 0f;

        AudioSouceSet.Stop();
        Microphone.End(null);

        try
        {
            Destroy(AudioSouceSet.clip);
        }
        catch { }

        dbg_log("Mic None");
    }
    /// <summary>
    /// Starts the mic as a looping clip, so it records endlessly into a ring buffer. For `delay`
    /// seconds (0.3 by default), Update skips all measurement, which keeps _AvgVol at 0 so
    /// recording cannot start.
    /// </summary>
    public void MStartListen(float delay = 0.3f)
    {

        m_delay_listen = delay;

        _Status = StatusEnum.LISTEN;

        _Had_Lis_Secs = 0f;

        _AvgVol = 0f;

        AudioSouceSet.Stop();

        if (Microphone.IsRecording(null))
            Microphone.End(null);

        try
        {
            DestroyImmediate(AudioSouceSet.clip);
        }
        catch { }


        if (Microphone.devices.Length > 0)
            AudioSouceSet.clip = Microphone.Start(null, true, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);

        dbg_log("Mic Listen Started");

    }
    public void MStartRecord()
    {
        _Status = StatusEnum.RECORD;



        // Collapses the range so Update can raise _TalkMaxBound to the loudest peak heard during
        // this recording.
        _TalkMaxBound = _TalkMinBound;
        _Had_Rec_Secs = 0f;

        _AvgVol = 0f;

        _AvgVol_Duration = _AvgVol_DurationStart;

        AudioSouceSet.Stop();
        // If no mic is running, as when RECORD is entered from NONE through the debug button, a
        // fresh non-looping clip starts at position 0.
        if (!Microphone.IsRecording(null))
        {

            AudioSouceSet.clip = Microphone.Start(null, false, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);

            m_rec_start_pos = 0;
            m_rec_end_pos = 0;
        }
        else
        {
            m_rec_end_pos = m_rec_start_pos;
            // Continuing the listen clip, the start is backed up by half a second. _Had_Rec_Secs
            // begins at 0.5 to count that time. With the defaults, position 3000 gives -2000,
            // which wraps to 148000. Update overwrites the end position every frame.
            m_rec_start_pos = Microphone.GetPosition(null) - _Mic_Rec_Freq / 2;
            _Had_Rec_Secs = 0.5f;
        }

        if (m_rec_start_pos < 0)
        { m_rec_start_pos = AudioSouceSet.clip.samples + m_rec_start_pos; }


        dbg_log("Mic Record Started");

    }
    public void MStartPlay()
    {
        // Switches to playback. The clip is rearranged and handed on only when the mic was still
        // recording.
        _Status = StatusEnum.PLAY;

        _AvgVol = 0f;
        _Had_Ply_Secs = 0f;

        AudioSouceSet.Stop();
        AudioSouceSet.loop = false;
        AudioSouceSet.mute = false;
        if (Microphone.IsRecording(null))
        {
            Microphone.End(null);
            MoveAndChangeVoice();
        }

        dbg_log("Mic Play Started");
    }

    private void MoveAndChangeVoice()
    {
        Debug.Log(string.Empty);

        // Length of the utterance in samples, adding the clip length when recording wrapped past
        // the end. Start 148000 and end 20000 give 22000 samples: 2000 from the tail, then 20000
        // from the head.
        int dlen = m_rec_end_pos - m_rec_start_pos;

        if (dlen < 0) dlen = dlen + AudioSouceSet.clip.samples;

        int ddlen = AudioSouceSet.clip.samples - m_rec_start_pos;
        int clip_ddlen = dlen > ddlen ? ddlen : dlen;
        int clip_rdlen = dlen - clip_ddlen;


        float[] dt = new float[dlen];

        float[] dtdown = new float[clip_ddlen];

        AudioSouceSet.clip.GetData(dtdown, m_rec_start_pos);

        dtdown.CopyTo(dt, 0);

        if (clip_rdlen != 0)
        {
            float[] dtup = new float[clip_rdlen];
            AudioSouceSet.clip.GetData(dtup, 0);
            dtup.CopyTo(dt, dtdown.Length);
        }

        // Writes the joined samples from index 0. The rest of the clip keeps older audio, and
        // IsFromPlayToListen decides when playback counts as done.
        AudioSouceSet.clip.SetData(dt, 0);
        // Repeat mode plays the utterance back. Otherwise GoogleSTT plays it only after a
        // recognition error, and BaiduSTT sends the samples for recognition.
        if (isRepeat())
        {
            AudioSouceSet.Play();
        }
        else
        {
            switch (currentSttType)
            {
                //使用 google 离线语音识别
                case STTType.GoogleSTT:
                    if (playerLCon.STT.speechError)
                        AudioSouceSet.Play();
                    break;
                //使用 baidu 在线语音识别
                case STTType.BaiduSTT:
                    BaiduVoiceToText(dt);
                    break;
                default:
                    break;
            }
        }
        
    }

    private void BaiduVoiceToText(float[] data)
    {
        baiduStt.VoiceToText(data);
    }

    public bool IsFromRecordToPlay()
    {
        if (_Status == StatusEnum.RECORD)
        {
            // Ends after the silence countdown runs out, or 0.6 s before the clip fills, which is
            // 14.4 s with a 15 s clip.
            if (_AvgVol_Duration <= 0f || _Had_Rec_Secs + 0.6f >= _Mic_Max_Rec_Sec)
                return true;
        }

        return false;
    }


    public bool IsFromListenToRecord()
    {
        if (_Status == StatusEnum.LISTEN)
        {
            // Compares the instantaneous peak, not the decaying one.
            if (_AvgVol >= _RecStaThre)
                return true;
        }

        return false;
    }

    public bool IsFromPlayToListen()
    {
        // Playback counts as done a third of the silence window before the recorded length. With
        // 3.0 s recorded and 0.8 s silence, that is at 2.733 s of AudioSource time.
        if (_Status == StatusEnum.PLAY && _Had_Ply_Secs >= (_Had_Rec_Secs - _AvgVol_DurationStart / 3f))
        {
            return true;
        }

        return false;
    }

    void Update()
    {
        // During the listen delay, Update returns before measuring anything.
        if (_Status == StatusEnum.LISTEN && m_delay_listen > 0f)
        {
            m_delay_listen -= Time.deltaTime;
            return;
        }


        CalAvgVol();
        switch (_Status)
        {
            case StatusEnum.NONE:
                break;
            case StatusEnum.LISTEN:
                _Had_Lis_Secs += Time.deltaTime;
                // Recorded every listen frame, so MStartRecord backs up from the latest write
                // position.
                m_rec_start_pos = Microphone.GetPosition(null);
                break;
            case StatusEnum.RECORD:
                m_rec_end_pos = Microphone.GetPosition(null);
                _Had_Rec_Secs += Time.deltaTime;
                if (_AvgVol > _TalkMaxBound)
                    _TalkMaxBound = _AvgVol;

                if (_AvgVol > _RecEndThre)
                    _AvgVol_Duration = _AvgVol_DurationStart;
                else
                    _AvgVol_Duration -= Time.deltaTime;

                break;
            case StatusEnum.PLAY:
                _Had_Ply_Secs = AudioSouceSet.time;
                // Maps the decaying peak between the bounds into 0–1. With min 0.1, max 0.5 and
                // level 0.3, the result is 0.5.
                _TalkValNormal = Mathf.Clamp01((_AvgVol_Dragged - _TalkMinBound) / (_TalkMaxBound - _TalkMinBound));
                break;
        }



    }

    void Start()
    {
        // Handlers are attached to baiduStt and playerLCon, so baiduStt must be set or found by this
        // point; without AI, playerLCon may be left unset.
        if (AudioSouceSet == null)
            AudioSouceSet = GetComponent<AudioSource>();
        if(hasAI && playerLCon == null)
        {
            // With AI enabled, falls back to the shared PlayerListenController.
            playerLCon = PlayerListenController.main;
        }
        if(baiduStt == null)
        {
            baiduStt = GetComponent<BaiduSTT>();
        }
        baiduStt.STTResultDeleget += BaiduStt_STTResultDeleget;
        baiduStt.STTFailedResultDeleget += BaiduStt_STTFailedResultDeleget;
        if (playerLCon != null)
            playerLCon.RepeatVoiceDelegate += PlayerLCon_RepeatVoiceDelegate;
        // Playback volume is read from PlayerPrefs, defaulting to 1.0.
        InitAudioSouce();

        Debug.Log("---------current---" + currentSttType);

    }

    private void PlayerLCon_RepeatVoiceDelegate()
    {
        Debug.Log("***PlayerLCon_RepeatVoiceDelegate***");
        // Replays the clip as it stands when the listen controller asks for a repeat.
        AudioSouceSet.Play();
    }

    private void BaiduStt_STTFailedResultDeleget()
    {
        Debug.Log("***BaiduStt_STTFailedResultDeleget***");
        playerLCon.SpeekOut("Sorry, I do not understand what you're saying!", true, "test-utteranceId");
    }

    /// <summary>
    /// 设置AI发音音量
    /// </summary>
    private void InitAudioSouce()
    {
        SetAudioSourceVolume(PlayerPrefs.GetFloat(PlayerPrefsKey.Repeat_Volume, 1.0f));
    }

    private void BaiduStt_STTResultDeleget(string result)
    {
        Debug.Log("2222223" + result + "32222222");
        // A non-empty result goes to the listen controller. An empty one, like a failed request,
        // makes it speak an apology.
        if(!result.Equals(string.Empty))
        {
            Debug.Log("33333333333");
            playerLCon.handle(result);
        }else
        {
            Debug.Log("44444444444");
            playerLCon.SpeekOut("Sorry, I do not understand what you're saying!", true, "test-utteranceId");
        }
        
    }

    void OnGUI()
    {
        dgb_gui_info();
    }

    /// <summary>
    /// Prepends each entry, so the newest comes first. Once over 4000 characters, the log is cut to
    /// its first 1000, which keeps the newest entries.
    /// </summary>
    void dbg_log(string str)
    {
        if (!_dbgMode) return;

        m_dbg_log_str = Time.time + ":" + str + "\n" + m_dbg_log_str;
        if (m_dbg_log_str.Length > 4000) m_dbg_log_str = m_dbg_log_str.Substring(0, 1000);

    }

    void dgb_gui_info()
    {
        if (!_dbgMode) return;

        int refSlide = 400;
        // Scales the GUI so 400 units span the screen width. A 1200 px wide screen gives a factor
        // of 3.
        float outk = (float)Screen.width / (float)refSlide;

        GUI.matrix = Matrix4x4.TRS(
            Vector3.one, Quaternion.identity, new Vector3(outk, outk, 1f));

        GUI.skin.box.alignment = TextAnchor.UpperLeft;
        m_dbg_gui_scrollPos = GUI.BeginScrollView(new Rect(10, 10, refSlide - 10, refSlide * 4 / 3 - 10), m_dbg_gui_scrollPos, new Rect(0, 0, refSlide - 30, refSlide * 2));
        GUILayout.BeginArea(new Rect(0, 0, refSlide - 30, refSlide * 2 - 20));

        GUILayout.BeginHorizontal();
        GUILayout.Label("RecFreq");
        // Text that does not parse as an int keeps the old value. New values apply at the next
        // Microphone.Start.
        _Mic_Rec_Freq = int.TryParse(GUILayout.TextArea(_Mic_Rec_Freq.ToString()), out int freq) ? freq : _Mic_Rec_Freq;

        GUILayout.Label("_Mic_Max_Rec_Sec");
        _Mic_Max_Rec_Sec = int.TryParse(GUILayout.TextArea(_Mic_Max_Rec_Sec.ToString()), out int secs) ? secs : _Mic_Max_Rec_Sec;
        GUILayout.EndHorizontal();



        GUILayout.BeginHorizontal();
        GUILayout.Box("_Rec_Freq: " + _Mic_Rec_Freq + " , _Max_Rec_Sec: " + _Mic_Max_Rec_Sec + " , " + _Status + "\nm_rec_start_pos:" + m_rec_start_pos + " m_rec_end_pos:" + m_rec_end_pos
            + "\n_Had_Lis_Secs: " + _Had_Lis_Secs + "\n_Had_Rec_Secs: " + _Had_Rec_Secs + "\n_Had_Ply_Secs: " + _Had_Ply_Secs + "\nMonoHeap:" + UnityEngine.Profiling.Profiler.GetMonoHeapSizeLong() / 1024 + "K MonoUsed:" + UnityEngine.Profiling.Profiler.GetMonoUsedSizeLong() / 1024 + "K Total:" + UnityEngine.Profiling.Profiler.GetTotalAllocatedMemoryLong() / 1024 + "K \nTotalReserve:" + UnityEngine.Profiling.Profiler.GetTotalReservedMemoryLong() / 1024 + " UnusedReserved:" + UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemoryLong() / 1024);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("_RecStaThre=" + _RecStaThre.ToString("f4"), GUILayout.Width(150f));
        _RecStaThre = GUILayout.HorizontalSlider(_RecStaThre, 0f, 1f);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("_RecEndThre=" + _RecEndThre.ToString("F4"), GUILayout.Width(150f));
        _RecEndThre = GUILayout.HorizontalSlider(_RecEndThre, 0f, 1f);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("_AvgVol= " + _AvgVol.ToString("f4"), GUILayout.Width(150f));
        // The slider's return value is discarded, so it only displays the level.
        GUILayout.HorizontalSlider(_AvgVol, 0f, 1f);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("_AvgVolDrg= " + _AvgVol_Dragged.ToString("f4"), GUILayout.Width(150f));
        GUILayout.HorizontalSlider(_AvgVol_Dragged, 0f, 1f);
        GUILayout.EndHorizontal();


        GUILayout.BeginHorizontal();
        GUILayout.Label("_AvgVolDur= " + _AvgVol_Duration.ToString("f4"), GUILayout.Width(150f));
        GUILayout.HorizontalSlider(_AvgVol_Duration, 0f, _AvgVol_DurationStart);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("_TalkMinBound= " + _TalkMinBound.ToString("f4"), GUILayout.Width(150f));
        _TalkMinBound = GUILayout.HorizontalSlider(_TalkMinBound, 0f, 1f);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("_TalkMaxBound= " + _TalkMaxBound.ToString("f4"), GUILayout.Width(150f));
        _TalkMaxBound = GUILayout.HorizontalSlider(_TalkMaxBound, 0f, 1f);
        GUILayout.EndHorizontal();



        GUILayout.BeginHorizontal();
        GUILayout.Label("_TalkValNormal= " + _TalkValNormal.ToString("f4"), GUILayout.Width(150f));
        GUILayout.HorizontalSlider(_TalkValNormal, 0f, 1f);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("audio.pitch= " + AudioSouceSet.pitch.ToString("f4"), GUILayout.Width(150f));
        AudioSouceSet.pitch = GUILayout.HorizontalSlider(AudioSouceSet.pitch, 0.2f, 3f);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("MicDevInfo"))
        {
            dbg_log("MicDevInfo");
            string[] devlist = Microphone.devices;
            int mincap, maxcap;



            for (int dev_i = 0; dev_i < devlist.Length; ++dev_i)
            {
                // Logs each device's supported frequency range.
                Microphone.GetDeviceCaps(devlist[dev_i], out mincap, out maxcap);
                dbg_log("dev" + dev_i + ":" + devlist[dev_i] + ", \tfreq[ " + mincap + " ~ " + maxcap + " ] ");
            }
            dbg_log("----------");
        }


        if (GUILayout.Button("StartListen"))
        {
            dbg_log("StartListen");
            MStartListen();
        }

        if (GUILayout.Button("StartRecord"))
        {
            dbg_log("StartRecord");
            MStartRecord();
        }

        if (GUILayout.Button("StartPlay"))
        {
            dbg_log("StartPlay");
            MStartPlay();
        }

        if (GUILayout.Button("Close"))
        {
            _dbgMode = false;
        }

        GUILayout.EndHorizontal();

        GUILayout.Box(m_dbg_log_str);

        GUILayout.EndArea();
        GUI.EndScrollView();
    }

    public void SetAudioSourcePitch(float pitch)
    {
        AudioSouceSet.pitch = pitch;
    }
    public void SetAudioSourceVolume(float volume)
    {
        AudioSouceSet.volume = volume;
    }

    public void PlayerLCon_EndOfListen()
    {
        Debug.Log("---PlayerLCon_EndOfListen--");
        // Sets the status directly, without touching the mic or the audio source.
        _Status = StatusEnum.PLAY;

    }

    public void PlayerLCon_EndOfSpeech()
    {
        Debug.Log("---PlayerLCon_EndOfSpeech--");
        _Status = StatusEnum.NONE;
    }

    public virtual bool isRepeat()
    {
        // True when there is no AI, or when the listen controller is in Repeat status.
        if(!hasAI || (hasAI && playerLCon.currentStatus == PlayerListenStatus.Repeat))
        {
            return true;
        }

        return false;
    }
}
