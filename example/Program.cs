using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ICode;
using Services;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the talking pet at home: builds the living room's conversation objects in code, runs
/// frames at 30 a second and hands each line typed on standard input to the speech-recognizer stand-in, as what
/// the child says, once the pet is listening. The pet's replies come out on standard output through the
/// text-to-speech stand-in. While the pet repeats, "stop" presses the stop button. Ends at the end of input, once
/// the pet has answered every line.
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 30f;

    public static int Main()
    {
        EngineHost.Reset();
        EngineHost.ProductName = "Talking Labrador";
        // Encyclopedia questions are answered by the stand-in encyclopedia, reached through http_proxy.
        EncyclopediaServer encyclopedia = new EncyclopediaServer(new Dictionary<string, string>
        {
            { "Cat", "The cat is a small furry animal that people keep as a pet. It likes to hunt mice." },
            { "Dog", "The dog is a friendly animal and a good friend of people. Dogs like to play and run." },
            { "Elephant", "Elephants are the largest animals that live on land. They have a long trunk." },
            { "Moon", "The Moon goes around the Earth. At night it shines with the light of the Sun." }
        });
        Environment.SetEnvironmentVariable("http_proxy", encyclopedia.Start());
        PlayerListenController listener = BuildLivingRoom();
        Console.Error.WriteLine("Talk to the pet: type a line and press Enter (Ctrl-D ends).");

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        bool inputEnded = false;
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            inputEnded = true;
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        long frames = 0;
        int readyFrames = 0;
        bool anyLine = false;
        while (true)
        {
            EngineHost.Frame(FrameTime);
            frames++;
            bool repeating = listener.currentStatus == PlayerListenStatus.Repeat;
            // Ready for the next line: listening (or repeating) and not speaking, for a few frames, so a line given
            // to the recognizer has been taken by then.
            readyFrames = !listener.isSpeaking && (SpeechPlugin.IsListening || repeating) ? readyFrames + 1 : 0;
            string next;
            if (readyFrames >= 5 && lines.TryDequeue(out next))
            {
                anyLine = true;
                readyFrames = 0;
                if (repeating && next.Trim().ToLower() == "stop")
                {
                    EngineHost.Click(listener.stopButton);
                }
                else
                {
                    SpeechPlugin.Hear(next);
                }
            }
            if (inputEnded && lines.IsEmpty && (!anyLine || readyFrames >= 5))
            {
                break;
            }
            int wait = (int)(frames * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        encyclopedia.Stop();
        return 0;
    }

    /// <summary>The living room's objects for the conversation, wired as the scene wires them.</summary>
    private static PlayerListenController BuildLivingRoom()
    {
        GameObject pet = new GameObject("Player");
        pet.AddComponent<LoadPlayer>();
        pet.AddComponent<Animator>();
        PlayerAniController ani = pet.AddComponent<PlayerAniController>();
        pet.AddComponent<BaiduSTT>();
        AIGLMicController mic = pet.AddComponent<AIGLMicController>();
        mic._dbgMode = false;
        mic.hasAI = true;
        mic.currentSttType = AIGLMicController.STTType.GoogleSTT;
        AIGLIptController ipt = pet.AddComponent<AIGLIptController>();
        ipt._micctl = mic;
        ipt._Aniset = ani;

        GameObject conversation = new GameObject("PlayerListenController");
        ICodeBehaviour behaviour = conversation.AddComponent<ICodeBehaviour>();
        behaviour.stateMachine = new StateMachine();
        behaviour.stateMachine.AddVariable(new FsmInt { Name = "Reply" });
        behaviour.stateMachine.AddVariable(new FsmBool { Name = "Repeat" });
        PlayerListenController listener = conversation.AddComponent<PlayerListenController>();
        conversation.AddComponent<PlayerAction>();
        conversation.AddComponent<Repeat>();
        listener.behaviour = behaviour;
        listener._micctl = mic;
        listener._Aniset = ani;
        mic.playerLCon = listener;

        listener.stopButton = new GameObject("StopButton");
        listener.stopButton.AddComponent<Button>().onClick.AddListener(listener.OnStopClick);
        listener.stopButton.SetActive(false);
        listener.STT = new GameObject("SpeechToText").AddComponent<SpeechToText>();
        new GameObject("TextToSpeech").AddComponent<TextToSpeech>();
        return listener;
    }
}
