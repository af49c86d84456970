using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The pet repeats what the child says (AIGLIptController with AIGLMicController, and RepeatStateMachine).</summary>
public class TalkBackTests : EngineTest
{
    // Runs 120 frames with a loud sound before the 16th, noting each change of the state.
    private static List<string> Steps(Func<string> state)
    {
        List<string> steps = new List<string>();
        for (int i = 0; i < 120; i++)
        {
            if (i == 15)
            {
                EngineHost.AddMicrophoneSamples(Enumerable.Repeat(0.5f, 3000).ToArray());
            }
            EngineHost.Frame();
            if (steps.Count == 0 || steps[steps.Count - 1] != state())
            {
                steps.Add(state());
            }
        }
        return steps;
    }

    [Fact]
    public void ThePetListensRecordsPlaysBackAndStopsForTheDance()
    {
        using PetScene pet = new PetScene(hasAI: false);
        // Without AI no listener need be set.
        pet.mic.playerLCon = null;
        PlayerPrefs.SetFloat("Repeat_Volume", 0.5f);
        SoundControl dance = Add<SoundControl>("Dance");
        dance.targetName = "Player";
        dance.koreographer = new AudioSource[0];

        Assert.Equal(new[] { "LISTEN False False", "RECORD True False", "PLAY False True", "LISTEN False False" },
            Steps(() => pet.mic._Status + " " + pet.animator.GetBool("Listen") + " " + pet.animator.GetBool("Talk")));
        Assert.Equal(0.5f, pet.mic.AudioSouceSet.volume);

        dance.IsDance = true;
        EngineHost.Frame();
        Assert.Equal(AIGLMicController.StatusEnum.NONE, pet.mic._Status);
        Assert.False(Microphone.IsRecording(null));
        dance.IsDance = false;
        EngineHost.Frame();
        Assert.Equal(AIGLMicController.StatusEnum.LISTEN, pet.mic._Status);

        // An action starts while recording: the pet stops listening.
        EngineHost.Run(0.5f);
        EngineHost.AddMicrophoneSamples(Enumerable.Repeat(0.5f, 3000).ToArray());
        EngineHost.Run(0.1f);
        Assert.True(pet.animator.GetBool("Listen"));
        pet.fsm.SetVariable("Reply", 6);
        EngineHost.Frame();
        Assert.Equal(AIGLMicController.StatusEnum.NONE, pet.mic._Status);
        Assert.False(pet.animator.GetBool("Listen"));
    }

    [Fact]
    public void TheRepeatStateMachineGoesThroughListenAndSpeakAndHoldsStillForTheDance()
    {
        GameObject pet = new GameObject("Player");
        Animator animator = pet.AddComponent<Animator>();
        pet.AddComponent<PlayerAniController>();
        AudioSource source = pet.AddComponent<AudioSource>();
        RepeatStateMachine machine = pet.AddComponent<RepeatStateMachine>();
        EngineHost.Frame();
        // As UIDance.HideDance does.
        machine.currentState = RepeatStateMachine.AnimalsStates.Idle;

        // The talk value follows the playback.
        float talk = 0f;
        Assert.Equal(new[] { "Idle False False", "Listen True False", "Speak False True", "Idle False False" },
            Steps(() => { talk = Math.Max(talk, machine._TalkValNormal); return machine.currentState + " " + animator.GetBool("Listen") + " " + animator.GetBool("Talk"); }));
        Assert.Equal(1f, talk);

        // UIDance.ShowDance, then the pet is put away: the second Stop is ignored.
        machine.currentState = RepeatStateMachine.AnimalsStates.Stop;
        AudioClip clip = source.clip;
        pet.SetActive(false);
        Assert.Same(clip, source.clip);
        Assert.False(Microphone.IsRecording(null));
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, machine.lastState);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ARecordingThatWrapsPastTheClipEndIsUnrolledForPlayback(bool stateMachine)
    {
        using PetScene pet = stateMachine ? null : new PetScene(hasAI: false);
        AudioSource source;
        if (stateMachine)
        {
            source = Add<AudioSource>("Player");
            RepeatStateMachine machine = source.gameObject.AddComponent<RepeatStateMachine>();
            machine._Mic_Max_Rec_Sec = 3;
            EngineHost.Frame();
            machine.currentState = RepeatStateMachine.AnimalsStates.Idle;
        }
        else
        {
            source = pet.mic.GetComponent<AudioSource>();
            pet.mic._Mic_Max_Rec_Sec = 3;
        }
        // The 3 s clip holds 30000 samples; the voice starts 3000 before its end and goes on past it.
        while (Microphone.GetPosition(null) < 27000)
        {
            EngineHost.Frame();
        }
        float[] voice = new float[6000];
        for (int i = 0; i < voice.Length; i++)
        {
            voice[i] = 0.2f + 0.5f * i / voice.Length;
        }
        EngineHost.AddMicrophoneSamples(voice);
        for (int i = 0; i < 150 && !source.isPlaying; i++)
        {
            EngineHost.Frame();
        }

        float[] played = new float[source.clip.samples];
        source.clip.GetData(played, 0);
        int start = Array.FindIndex(played, v => v >= 0.2f);
        // Half a second (5000 samples) before the frame that heard the voice, in the order it was recorded.
        Assert.InRange(start, 4600, 5000);
        Assert.Equal(voice, played.Skip(start).Take(voice.Length));
    }
}
