/*
 * Checks the dance flow from opening to closing. UIDance opens the dance panel and starts the
 * first of SoundControl's audio tracks. It also swaps the pet's animator controller and turns IK
 * off, while DancePositionCorrection moves the pet to the dance spot. The tracks carry
 * Koreographer events that set animator bools. The pause and arrow buttons stop, resume and change
 * tracks, and closing restores the room UI, the idle controller and the starting position.
 */
using System.Linq;
using RootMotion.FinalIK;
using SonicBloom.Koreo;
using UnityEngine;
using Xunit;

/// <summary>The living room's dance: UIDance, SoundControl's Koreographer tracks and the dance spot.</summary>
public class DanceTests : EngineTest
{
    /// <summary>
    /// Builds a 10-second clip with one Koreography event at sample 0 on the PlayDanceAnimation
    /// track. The event's payload names the animator bool that is set when the track is played.
    /// </summary>
    static AudioSource Track(string name, string move)
    {
        AudioSource track = Add<AudioSource>(name);
        track.clip = EngineHost.CreateAudioClip(name, 10f);
        Koreography koreography = new Koreography { SourceClip = track.clip };
        koreography.AddTrack("PlayDanceAnimation", new KoreographyEvent(0, move));
        Koreographer.Instance.LoadKoreography(koreography);
        return track;
    }

    [Fact]
    public void TheDanceStepsThroughTracksPausesAndEnds()
    {
        GameObject pet = new GameObject("Pet");
        pet.transform.position = new Vector3(1, 0, 0);
        Animator animator = pet.AddComponent<Animator>();
        RuntimeAnimatorController idle = new RuntimeAnimatorController(), dancing = new RuntimeAnimatorController();
        animator.runtimeAnimatorController = idle;
        FullBodyBipedIK ik = pet.AddComponent<FullBodyBipedIK>();
        pet.AddComponent<PlayerAniController>();
        pet.AddComponent<AudioSource>();
        // RepeatStateMachine's currentState is read into the summary string and moves between Stop
        // and Idle.
        RepeatStateMachine machine = pet.AddComponent<RepeatStateMachine>();
        AudioSource[] tracks = { Track("Polka", "Spin"), Track("Samba", "Jump") };
        SoundControl sound = Add<SoundControl>("SoundControl");
        sound.targetName = "Pet";
        sound.koreographer = tracks;
        sound.animatorcontroller = dancing;
        sound.FullIKSet = ik;
        UIHUD hud = Add<UIHUD>("HUD");
        // The HUD is disabled so that its own update does not change the panel, which only the
        // dance flow should show and hide.
        hud.enabled = false;
        hud._game_obj = new GameObject("HUDPanel");
        LivingRoomUIController roomUI = Add<LivingRoomUIController>("RoomUI");
        roomUI.buttons = new[] { new GameObject("ButtonKitchen") };
        UIDance ui = Add<UIDance>("DanceUI");
        ui.soundcontrol = sound;
        ui.dancepanel = new GameObject("DancePanel");
        ui.buttondance = new GameObject("ButtonDance");
        ui.buttonclose = new GameObject("ButtonClose");
        ui.dancepanel.SetActive(false);
        ui.buttonclose.SetActive(false);
        ui.music_name = Add<UILabel>("MusicName");
        ui.buttonpause = Add<UIButton>("ButtonPause");
        DancePositionCorrection spot = Add<DancePositionCorrection>("DanceCorrection");
        spot.DancePosition = new GameObject("DanceSpot").transform;
        spot.DancePosition.position = new Vector3(0, 0, 3);
        spot.correction_obj = pet.transform;
        GameObject[] shown = { hud._game_obj, roomUI.buttons[0], ui.dancepanel, ui.buttondance, ui.buttonclose };
        // Gives one string: the active flags of the HUD panel, the kitchen button, the dance
        // panel, the dance button and the close button, then the machine state, whether IK is on,
        // and each track's playing flag in order.
        string Looks() => string.Join(" ", shown.Select(g => g.activeSelf ? 1 : 0)) + " " + machine.currentState + " " + ik.enabled + " " + string.Join("", tracks.Select(t => t.isPlaying ? 1 : 0));
        EngineHost.Frame();

        ui.ShowDance();
        spot.ChangeToDancePosition();
        // The room UI is hidden and the dance panel and close button are shown; the state is Stop,
        // IK is off, and only Polka plays.
        Assert.Equal("0 0 1 0 1 Stop False 10", Looks());
        Assert.Equal("Polka", ui.music_name.text);
        Assert.Same(dancing, animator.runtimeAnimatorController);
        Assert.Equal(new Vector3(0, 0, 3), pet.transform.position);
        // Paused and resumed before the first move.
        ui.ButtonPause();
        // Pausing twice before any event fires still leaves the animator at full speed, and Spin
        // still arrives within 0.5 seconds.
        ui.ButtonPause();
        Assert.Equal(1f, animator.speed);
        EngineHost.Run(0.5f);
        Assert.True(animator.GetBool("Spin"));
        Assert.False(animator.GetBool("Jump"));

        ui.ButtonRight();
        Assert.Equal("Samba", ui.music_name.text);
        // The right arrow wraps from the last track, Samba, back to Polka, and the left arrow
        // wraps the other way.
        ui.ButtonRight();
        Assert.Equal("Polka", ui.music_name.text);
        ui.ButtonLeft();
        Assert.Equal("Samba", ui.music_name.text);
        EngineHost.Run(0.5f);
        Assert.True(animator.GetBool("Jump"));

        ui.ButtonPause();
        // Pausing stops every track ("00") and freezes the animator. Resuming plays only the
        // current track, Samba ("01").
        Assert.Equal("0 0 1 0 1 Stop False 00", Looks());
        Assert.Equal(0f, animator.speed);
        Assert.Equal("Pause", ui.buttonpause.normalSprite);
        ui.ButtonPause();
        Assert.Equal("0 0 1 0 1 Stop False 01", Looks());
        Assert.Equal(1f, animator.speed);
        Assert.Equal("Play", ui.buttonpause.normalSprite);

        // Closed while paused.
        ui.ButtonPause();
        // Hiding the dance while paused must still restore the animator speed to 1.
        ui.HideDance();
        Assert.Equal(1f, animator.speed);
        spot.ChangeToStartPosition();
        // All room UI is back, the dance UI is hidden, the state is Idle, IK is on and no track
        // plays.
        Assert.Equal("1 1 0 1 0 Idle True 00", Looks());
        Assert.Same(idle, animator.runtimeAnimatorController);
        Assert.Equal(new Vector3(1, 0, 0), pet.transform.position);
    }
}
