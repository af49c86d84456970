/*
 * Listens on the microphone and plays back what was said. Idle loops a recording and moves to
 * Listen when the peak level reaches _RecStaThre. Listen records until the level stays at or below
 * _RecEndThre for _AvgVol_DurationStart seconds or the clip nearly fills; Speak then copies the
 * recorded span to the clip start, plays it, drives _TalkValNormal from the output level and
 * returns to Idle near the end. Each state's Name_EnterState, Name_StateUpdate and Name_ExitState
 * methods are found by reflection when currentState changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;


/// <summary>
/// 人的状态机
/// </summary>
public class RepeatStateMachine : MonoBehaviour {
	/// <summary>
	/// 当前语音状态
	/// </summary>
	public enum AnimalsStates
	{
		/// <summary>
		/// 空闲状态
		/// </summary>
		Idle,
		/// <summary>
		/// 倾听状态
		/// </summary>
		Listen,
		/// <summary>
		/// 说话状态
		/// </summary>
		Speak,
        /// <summary>
        /// 播放动作状态
        /// </summary>
        PlayAction,

        /// <summary>
        /// 说或听状态外控制说话状态终止到空闲状态
        /// </summary>
        Stop,
       
	};

    /// <summary>
    /// Level thresholds and bounds compare against peak absolute sample values, and Unity audio
    /// samples lie between −1 and 1.
    /// </summary>
    public float _RecEndThre = 0.02f;
    public float _RecStaThre = 0.05f;
    public float _TalkMinBound = 0f;
    public float _TalkMaxBound = 0.1f;
    /// <summary>
    /// With the defaults the clip holds 15 × 10000 = 150000 samples.
    /// </summary>
    public int _Mic_Rec_Freq = 10000;
    public int _Mic_Max_Rec_Sec = 15;
    public float _TalkValNormal = 0.0f;

    /// <summary>
    /// Seconds spent in Idle, seconds recorded in Listen and seconds played in Speak.
    /// </summary>
    private float _Had_Lis_Secs = 0f;
    private float _Had_Rec_Secs = 0f;
    private float _Had_Ply_Secs = 0f;
	private float _AvgVol = 0.0f;
    public float _AvgVol_Duration = 1.0f;
    /// <summary>
    /// A peak with slow release: it jumps up to any louder peak but falls by only one unit per
    /// second.
    /// </summary>
    public float _AvgVol_Dragged = 0.0f;
    public float _AvgVol_DurationStart = 0.8f;

    public AudioSource AudioSouceSet;
    public UILabel statelbl;
    private PlayerAniController PlayerAni;

    [Serializable]
    public class State
    {
        /// <summary>
        /// Stored as System.Enum, so any enum value can be used; until it is first assigned it is
        /// null and every update calls DoNothing.
        /// </summary>
        public Enum currentState;
        public Action DoStateUpdate = DoNothing;
        public Action enterState = DoNothing;
        public Action exitState = DoNothing;
    };
    public State state = new State();
    protected float timeEnteredState;
    [HideInInspector]
    public Enum lastState;

    int m_rec_start_pos;
    int m_rec_end_pos;
    /// <summary>
    /// Per state, the resolved delegate for each method suffix, so reflection runs once per state
    /// and suffix.
    /// </summary>
    Dictionary<Enum, Dictionary<string, Delegate>> _cache = new Dictionary<Enum, Dictionary<string, Delegate>>();
    /// <summary>
    /// One 256-sample buffer, reused by CalAvgVol for microphone data and by Speak_StateUpdate for
    /// output data.
    /// </summary>
    float[] m_dataForCalAvgVol = new float[256];

	void Start () {

        Application.targetFrameRate = 30;

        if (AudioSouceSet == null)
        {
            AudioSouceSet = GetComponent<AudioSource>();
        }
        PlayerAni = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
    }

    void Update()
    {
        StateUpdate();
    }

    public Enum currentState
    {
        get{return state.currentState;}
        set
        {
            // Setting the same state again is ignored, so enter and exit do not rerun; Equals
            // compares the boxed enums by value.
            if(Equals(state.currentState, value)) return;
            
            // Taken before the value changes, so lastState and timeEnteredState describe the state
            // being left.
            ChangingState();
            state.currentState = value;
            ConfigureCurrentState();
        }
    }
    
    private void ChangingState()
    {
        lastState = state.currentState;
        timeEnteredState = Time.time;
    }

    private void ConfigureCurrentState()
    {
        // The delegates still belong to the previous state here, so this runs its exit method
        // before they are rebound.
        if (state.exitState != null)
            state.exitState();
        
        state.DoStateUpdate = ConfigureDelegate<Action>("StateUpdate",DoNothing);
        state.enterState = ConfigureDelegate<Action>("EnterState",DoNothing);
        state.exitState = ConfigureDelegate<Action>("ExitState",DoNothing);

        if (statelbl != null)
            statelbl.text = state.currentState.ToString();

        if (state.enterState != null)
            state.enterState();
    }



    private T ConfigureDelegate<T>(string methodRoot, T Default) where T : class
    {
        // NOTE: The nested dictionaries are there to aid garbage collection when leaving states
        //       as building the method name invokes a garbage collection.
        Dictionary<string, Delegate> cache;
        if ( !_cache.TryGetValue(state.currentState, out cache) )
        {
            _cache[state.currentState] = cache = new Dictionary<string, Delegate>();
        }
        
        Delegate del;
        if ( !cache.TryGetValue(methodRoot, out del) )
        {
            // Looks up a name such as Listen_StateUpdate on the runtime type, public or not.
            MethodInfo method = GetType().GetMethod(state.currentState.ToString()+"_"+methodRoot, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.InvokeMethod);
            
            if (method != null)
            {
                del = Delegate.CreateDelegate(typeof(T),this,method);
            } else {
                // A missing method falls back to the default, and that default is cached too, so
                // the lookup is not repeated.
                del = Default as Delegate;
            }
            
            cache[methodRoot] = del;
        }
        
        return del as T;
    }
    
    private void StateUpdate()
    {
        state.DoStateUpdate();
    }
    
    private static void DoNothing() {}

    /// <summary>
    /// Returns the largest absolute sample in the last 256 microphone samples before the write
    /// position, and updates the dragged peak. Below position 256 the window shrinks: at position
    /// 100, posStart −156 becomes 0 and posEnd becomes 100, and since posEnd must exceed 100 the
    /// peak stays 0.
    /// </summary>
    private float CalAvgVol()
	{   
        //计算需要处理数据截止位置
        int posEnd = m_dataForCalAvgVol.Length;

        //计算计算数据开始位置
        int posStart = Microphone.GetPosition(null) - m_dataForCalAvgVol.Length;

        //计算开始位置偏差
        if (posStart < 0)
        {
            posEnd += posStart;
            posStart = 0;
        }

        //获取当前框图偏差数据
        if (Microphone.devices.Length > 0)
        {
            // Without a microphone the buffer keeps its previous contents.
            AudioSouceSet.clip.GetData(m_dataForCalAvgVol, posStart);
        }
       
        float peak = 0f;

		if (posEnd > 100)
        {
            for (int i = 0; i < posEnd; i++)
            {
                if (peak < Math.Abs(m_dataForCalAvgVol[i]))
                {
                    peak = Math.Abs(m_dataForCalAvgVol[i]);
                }
            }
        }
		
        //计算衰减值
        if (_AvgVol_Dragged > peak)
        {
             // Falls by deltaTime each frame, so a drop of 1.0 takes one second.
             _AvgVol_Dragged -= Time.deltaTime;
        }
        else
        {
             _AvgVol_Dragged = peak;
        }

        if (_AvgVol_Dragged < 0.0f)
        {
            _AvgVol_Dragged = 0.0f;
        }

        // Holds this frame's peak, not a mean.
        _AvgVol = peak;

        return _AvgVol;
    }
	
	/// <summary>
	/// Clears animation flags and levels, ends any recording, frees the old clip and starts a fresh
	/// recording so Idle can watch for speech.
	/// </summary>
	void Idle_EnterState()
	{

        if (PlayerAni)
        {
            PlayerAni.SetListenState(false);
            PlayerAni.SetTalkState(false);
        }

		_Had_Lis_Secs = 0;
		_AvgVol = 0f;
        _AvgVol_Dragged = 0f;

        AudioSouceSet.Stop();

        //更新设置
        if (Microphone.IsRecording(null))
			Microphone.End(null);

        try
        {
            DestroyImmediate(AudioSouceSet.clip);
        }catch(Exception ex)
        {

        }

        if (Microphone.devices.Length>0)
		{
            // Looping keeps the clip wrapping and being overwritten while Idle waits.
            AudioSouceSet.clip = Microphone.Start(null, true, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
		}
	}
    void Idle_StateUpdate()
    {
        CalAvgVol();

        _Had_Lis_Secs += Time.deltaTime;

        //一直获取前一刻开始位
        m_rec_start_pos = Microphone.GetPosition(null);

        if (_AvgVol >= _RecStaThre)
        {
            currentState = AnimalsStates.Listen;
        }
    }
    void Idle_ExitState()
    {
    }
    
    void Listen_EnterState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetListenState(true);
        }

        //开始谈话
        _TalkMaxBound = _TalkMinBound;
        //谈话过程总时长初始化
        _Had_Rec_Secs = 0f;
        _AvgVol = 0f;
        _AvgVol_Duration = _AvgVol_DurationStart;

        AudioSouceSet.Stop();
        if (!Microphone.IsRecording(null))
        {
            // Reached only when the microphone is not running; this recording does not loop and
            // starts at sample 0.
            AudioSouceSet.clip = Microphone.Start(null, false, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
            m_rec_start_pos = 0;
            m_rec_end_pos = 0;
        }
        else
        {
            // With Idle's loop still recording, the span starts half a second back
            // (_Mic_Rec_Freq/2, i.e. 5000 samples at 10000 Hz) to catch the onset, and that half
            // second is counted in _Had_Rec_Secs.
            m_rec_end_pos = m_rec_start_pos;
            m_rec_start_pos = Microphone.GetPosition(null) - _Mic_Rec_Freq/2;
            _Had_Rec_Secs = 0.5f;
        }

        //修正回线问题

        if (m_rec_start_pos < 0)
        {
            // Wraps a negative start around the loop: with 150000 samples, −3000 becomes 147000.
            m_rec_start_pos = AudioSouceSet.clip.samples + m_rec_start_pos;
        }
    }
    void Listen_StateUpdate()
    {
        CalAvgVol();

        m_rec_end_pos = Microphone.GetPosition(null);
        
        _Had_Rec_Secs += Time.deltaTime;

        //更新最大阈值
        if (_AvgVol > _TalkMaxBound)
        {
            _TalkMaxBound = _AvgVol;
        }

        if (_AvgVol > _RecEndThre)
        {
            // Any frame above _RecEndThre restarts the quiet countdown, so only
            // _AvgVol_DurationStart unbroken seconds (0.8 by default) end listening.
            _AvgVol_Duration = _AvgVol_DurationStart;
        }
        else
        {
            _AvgVol_Duration -= Time.deltaTime;
        }

        // The 0.6-second margin ends listening at 14.4 seconds with the defaults, before the
        // recorded span reaches the 15-second clip length.
        if (_AvgVol_Duration <=0 || (_Had_Rec_Secs + 0.6f >= _Mic_Max_Rec_Sec))
        {
            currentState = AnimalsStates.Speak;
        }
    }
    void Listen_ExitState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetListenState(false);
        }
    }


    void Speak_EnterState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetTalkState(true);
        }

        _AvgVol = 0f;

        //播放说话变量初化
        AudioSouceSet.Stop();
        AudioSouceSet.loop = false;
        AudioSouceSet.mute = false;
        _Had_Ply_Secs = 0f;

        //从录音机获取录音结果并重写AudioSouceSet.clip，start必须发生在end之后不然获取不到录音数据
        if (Microphone.IsRecording(null))
        {
            Microphone.End(null);
            
            //存储从录音开始结束之间的数据
            int recsamples = (m_rec_end_pos - m_rec_start_pos);
            // Wrapped when the loop passed its end: start 147000, end 20000 and 150000 samples
            // give 23000.
            if (recsamples < 0)
            {
                recsamples += AudioSouceSet.clip.samples;
            }
            int recsamplesleft = AudioSouceSet.clip.samples - m_rec_start_pos;
            // Splits the span at the clip end; in that example 3000 samples are taken from 147000
            // on, then 20000 from 0, and both are copied in order into data.
            int getStart = recsamples > recsamplesleft ? recsamplesleft : recsamples;
            int getEnd = recsamples - getStart;

            float[] data = new float[recsamples];
            float[] datetmp = new float[getStart];
            AudioSouceSet.clip.GetData(datetmp, m_rec_start_pos);
            datetmp.CopyTo(data, 0);
            

            if (getEnd != 0)
            {
                float[] datetmp2 = new float[getEnd];
                AudioSouceSet.clip.GetData(datetmp2, 0);
                datetmp2.CopyTo(data, datetmp.Length);
            }

            // The span goes to the clip start so playback from 0 plays it; the samples after it
            // are older, and Speak_StateUpdate ends playback by time.
            AudioSouceSet.clip.SetData(data, 0);
        }


        AudioSouceSet.Play();
    }

    void Speak_StateUpdate()
    {
        AudioSouceSet.GetOutputData(m_dataForCalAvgVol, 0);
        // The peak of what plays, dragged as in CalAvgVol.
        float peak = 0f;
        for (int i = 0; i < m_dataForCalAvgVol.Length; i++)
        {
            peak = Math.Max(peak, Math.Abs(m_dataForCalAvgVol[i]));
        }
        _AvgVol_Dragged = _AvgVol_Dragged > peak ? Math.Max(_AvgVol_Dragged - Time.deltaTime, 0f) : peak;

        // AudioSource.time counts clip seconds, so a changed pitch changes how fast this advances
        // in real time.
        _Had_Ply_Secs = AudioSouceSet.time;
        // Maps the dragged peak into the range heard while listening: with bounds 0 and 0.4, a
        // level of 0.1 gives 0.25.
        _TalkValNormal = Mathf.Clamp01((_AvgVol_Dragged - _TalkMinBound) / (_TalkMaxBound-_TalkMinBound));
        // Ends a third of _AvgVol_DurationStart before the recorded length, about 0.27 s early
        // with the defaults, e.g. at 2.73 s of a 3 s recording.
        if (_Had_Ply_Secs >= _Had_Rec_Secs - _AvgVol_DurationStart / 3f)
        {
            currentState = AnimalsStates.Idle;
        }
    }

    void Speak_ExitState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetTalkState(false);
        }
        _AvgVol = 0f;
        _AvgVol_Dragged = 0f;
    }

    void PlayAction_EnterState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetTalkState(false);
            PlayerAni.SetListenState(false);
        }
        AudioSouceSet.Stop();
    }

    void PlayAction_StateUpdate()
    {
        // Only PlayerAniController ends this state; without one in the scene it stays until
        // currentState is set from outside.
        if (PlayerAni && PlayerAni.IsCanSpeak())
        {
            currentState = AnimalsStates.Idle;
        }
    }

    void PlayAction_ExitState()
    {
    }

    /// <summary>
    /// Same reset as Idle_EnterState without the animation flags; Stop has no update method, so it
    /// stays until currentState is set from outside.
    /// </summary>
    void Stop_EnterState()
    {

        _Had_Lis_Secs = 0;
        _AvgVol = 0f;
        _AvgVol_Dragged = 0f;

        AudioSouceSet.Stop();

        //更新设置
        if (Microphone.IsRecording(null))
            Microphone.End(null);

        try
        {
            DestroyImmediate(AudioSouceSet.clip);
        }
        catch (Exception ex)
        {

        }

        if (Microphone.devices.Length > 0)
        {
            AudioSouceSet.clip = Microphone.Start(null, true, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
        }
    }

    void OnDisable()
    {
        // Disabling while already in Stop does nothing, so the reset does not run again. The
        // microphone that Stop leaves running is ended; entering Idle starts it again.
        currentState = AnimalsStates.Stop;
        Microphone.End(null);
    }

    /// <summary>
    /// 修改音频源声音速率
    /// </summary>
    /// <param name="pitch"></param>
	public void SetAudioSourcePitch(float pitch)
	{
        // Pitch scales playback speed, so both the replayed voice and the time Speak lasts change.
        AudioSouceSet.pitch = pitch;
	}

    /// <summary>
    /// 修改当前播放器声音大小
    /// </summary>
    /// <param name="volume"></param>
    public void SetAudioSourceVolume(float volume)
    {
        AudioSouceSet.volume = volume;
    }
	

}
