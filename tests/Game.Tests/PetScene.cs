/*
 * Test fixture that builds the living-room talking pet and lets a test read what it says, what it
 * logs and how the ICode state machine answered. The constructor first redirects Console.Out and
 * Console.Error into private writers, then wires the components to each other, including the
 * two-way link between AIGLMicController and PlayerListenController. Spoken splits the captured
 * output into lines, and Reply and Repeating read back the "Reply" and "Repeat" variables the
 * constructor added. It must be disposed so the console writers are restored for later tests.
 */
using System;
using System.IO;
using ICode;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The living room's talking pet as the scene holds it: the pet (Animator, PlayerAniController, AudioSource,
/// AIGLMicController, BaiduSTT, AIGLIptController), PlayerListenController with its ICode behaviour ("Reply",
/// "Repeat") and actions, the stop button, SpeechToText and TextToSpeech. Captures what is spoken (stdout) and logged.
/// </summary>
internal sealed class PetScene : IDisposable
{
    public readonly PlayerListenController plc;
    public readonly AIGLMicController mic;
    public readonly PlayerAniController ani;
    public readonly Animator animator;
    public readonly StateMachine fsm = new StateMachine();
    public readonly BaiduSTT baidu;
    public readonly GameObject stopButton = new GameObject("StopButton");
    private readonly StringWriter spoken = new StringWriter();
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter stdout = Console.Out;
    private readonly TextWriter stderr = Console.Error;

    public PetScene(AIGLMicController.STTType sttType = AIGLMicController.STTType.GoogleSTT, bool hasAI = true)
    {
        // Redirecting first captures anything printed while the components are added.
        Console.SetOut(spoken);
        Console.SetError(log);
        GameObject pet = new GameObject("Player");
        animator = pet.AddComponent<Animator>();
        ani = pet.AddComponent<PlayerAniController>();
        baidu = pet.AddComponent<BaiduSTT>();
        mic = pet.AddComponent<AIGLMicController>();
        mic._dbgMode = false;
        mic.hasAI = hasAI;
        mic.currentSttType = sttType;
        AIGLIptController ipt = pet.AddComponent<AIGLIptController>();
        ipt._micctl = mic;
        ipt._Aniset = ani;

        GameObject listener = new GameObject("PlayerListenController");
        ICodeBehaviour behaviour = listener.AddComponent<ICodeBehaviour>();
        behaviour.stateMachine = fsm;
        fsm.AddVariable(new FsmInt { Name = "Reply" });
        // Reply and Repeating cast these variables back to FsmInt and FsmBool, so the types must
        // match.
        fsm.AddVariable(new FsmBool { Name = "Repeat" });
        plc = listener.AddComponent<PlayerListenController>();
        listener.AddComponent<PlayerAction>();
        listener.AddComponent<Repeat>();
        stopButton.SetActive(false);
        plc.STT = new GameObject("SpeechToText").AddComponent<SpeechToText>();
        new GameObject("TextToSpeech").AddComponent<TextToSpeech>();
        plc._micctl = mic;
        plc._Aniset = ani;
        plc.behaviour = behaviour;
        plc.stopButton = stopButton;
        // The Button routes a click to OnStopClick, so a test can press stop through the UI.
        stopButton.AddComponent<Button>().onClick.AddListener(plc.OnStopClick);
        // The mic also holds the listener, completing the two-way link.
        mic.playerLCon = plc;
    }

    public string[] Spoken
    {
        // Each written line becomes one entry, and empty lines are dropped.
        get { return spoken.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); }
    }

    public string Log
    {
        get { return log.ToString(); }
    }

    public int Reply
    {
        get { return ((FsmInt)fsm.GetVariable("Reply")).Value; }
    }

    public bool Repeating
    {
        get { return ((FsmBool)fsm.GetVariable("Repeat")).Value; }
    }

    /// <summary>Runs frames until the condition holds (for answers that come over HTTP), at most 10 s of real time.</summary>
    public static bool RunUntil(Func<bool> condition)
    {
        // The limit is wall-clock time rather than game time, so a reply that never arrives ends
        // the wait after 10 s.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!condition() && DateTime.Now < end)
        {
            EngineHost.Frame();
            // The short sleep between frames gives background requests time to complete.
            System.Threading.Thread.Sleep(5);
        }
        // The condition is checked once more and returned, so a caller sees false when time ran
        // out.
        return condition();
    }

    public void Dispose()
    {
        // Without this, later tests would keep writing into this fixture's writers.
        Console.SetOut(stdout);
        Console.SetError(stderr);
    }
}
