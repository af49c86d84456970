/*
 * Covers two bedroom actions. A tap on the bed goes through ClickTrigger to a PlayerSleepReaction,
 * which flips the saved sleep flag and switches the eyes, eyelid blend shape, dark background, Zzz
 * and lamp between the asleep and awake looks, starting from whatever state was saved. A tap on a
 * ToyBeforeSleepAction first stops the toy and sends it back to its spot. A second tap moves it
 * along a raised path into the basket. Later taps change nothing.
 */
using CrazyMinnow.SALSA;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Putting the pet to bed with a tap, and the toys tidied away before sleep.</summary>
public class SleepTests : EngineTest
{
    [Fact]
    public void ATapTogglesSleepFromTheSavedState()
    {
        PlayerPrefsKey.MoreCloseTime = -1f;
        SceneManager.LoadScene("SceneBedRoom");
        EngineHost.Frame();
        // The saved state says asleep, so start-up alone should show the asleep look before any
        // tap.
        PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        Add<PLayerStateManager>("State");
        GameObject pet = new GameObject("Pet");
        RandomEyes3D eyes = pet.AddComponent<RandomEyes3D>();
        SkinnedMeshRenderer face = pet.AddComponent<SkinnedMeshRenderer>();
        GameObject dark = new GameObject("HideBg"), lamp = new GameObject("Light"), zzz = new GameObject("Zzz");
        ClickTrigger bed = Add<ClickTrigger>("Bed");
        bed.playreactioncollection = Add<PLayerReactionCollection>("Sleep");
        bed.playreactioncollection.reactions = new PlayerReaction[]
        {
            new PlayerSleepReaction { randomeyes3d = eyes, SkinRender = face, EyeBlindIndex = 3, hidebg = dark, light = lamp, zzzz = zzz },
        };
        // Looks joins the saved flag, blinking, the weight of blend shape 3, and the active flags
        // of the dark background, Zzz and lamp, so one assert compares a whole state.
        string Looks() => string.Join(" ", PlayerPrefsKey.GetStatePLayerIsSleepData(), eyes.BlinkEnabled, face.GetBlendShapeWeight(3), dark.activeSelf, zzz.activeSelf, lamp.activeSelf);
        // Asleep means blinking off, eyelid shape at 100, dark and Zzz shown and lamp hidden;
        // Awake is the reverse, with the shape at 0.
        const string Asleep = "True False 100 True True False", Awake = "False True 0 False False True";
        EngineHost.Run(0.1f);
        Assert.Equal(Asleep, Looks());

        // Each tap flips the state, and one frame lets the reaction apply it.
        EngineHost.Click(bed.gameObject);
        EngineHost.Frame();
        Assert.Equal(Awake, Looks());
        EngineHost.Click(bed.gameObject);
        EngineHost.Frame();
        Assert.Equal(Asleep, Looks());
    }

    [Fact]
    public void TapsStopAToyThenCollectItAlongItsPath()
    {
        Transform basket = new GameObject("Basket").transform, spot = new GameObject("ToySpot").transform;
        basket.position = new Vector3(6, 0, 0);
        GameObject light = new GameObject("ToyLight");
        ToyBeforeSleepAction toy = Add<ToyBeforeSleepAction>("Car");
        toy.transform.parent = spot;
        toy.anim = toy.gameObject.AddComponent<Animator>();
        toy.target = basket;
        // The toy starts in its playing state: moving, lit and in Action status.
        toy.isMoving = toy.isLighting = true;
        toy.LightObject = light;
        toy.status = ToyStatus.Action;
        toy.gameObject.AddComponent<Button>().onClick.AddListener(toy.OnButtonClicked);
        // A 2-second tween drives the toy toward local (0, 0, 3), so after 1 second it is partway
        // there.
        toy.transform.DOLocalMove(new Vector3(0, 0, 3), 2f);
        EngineHost.Run(1f);

        // The first tap stops the play and turns the light off; the toy then heads back to its
        // spot's origin, and Scale turns true only once it arrives.
        EngineHost.Click(toy.gameObject);
        Assert.Equal(ToyStatus.NoAction, toy.status);
        Assert.False(light.activeSelf);
        EngineHost.Run(1f);
        Assert.NotEqual(Vector3.zero, toy.transform.localPosition);
        Assert.False(toy.anim.GetBool("Scale"));
        EngineHost.Run(2f);
        Assert.Equal(Vector3.zero, toy.transform.localPosition);
        Assert.True(toy.anim.GetBool("Scale"));

        // The second tap collects the toy: it rises above y 0.2 on the way and ends exactly at the
        // basket at x 6.
        EngineHost.Click(toy.gameObject);
        Assert.Equal(ToyStatus.Collected, toy.status);
        Assert.False(toy.anim.GetBool("Scale"));
        EngineHost.Run(2f);
        Assert.True(toy.transform.position.y > 0.2f);
        EngineHost.Run(6f);
        Assert.Equal(basket.position, toy.transform.position);
        // Tapping a toy that is already collected leaves both its status and its position
        // unchanged.
        EngineHost.Click(toy.gameObject);
        EngineHost.Run(1f);
        Assert.Equal(ToyStatus.Collected, toy.status);
        Assert.Equal(basket.position, toy.transform.position);
    }
}
