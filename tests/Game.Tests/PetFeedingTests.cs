/*
 * The constructor builds one shared kitchen for every test. A PLayerStateManager holds hunger, a
 * pet has an AudioSource and a face renderer, and an InteractionSystem gives the pet its right
 * hand. A MouseZoon mouth has a collider, the eat clip, the face and both spawners. Two
 * ProductFood spawners share the apple prefab, the grab reaction and the mouth as move target. The
 * tests feed by tap or by drag and check hunger, the sound, face blend shape 8, and when the
 * spawners refill. The last test runs a PLayerReactionCollection whose reactions each fire after
 * their own delay.
 */
using System.Collections.Generic;
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The kitchen's food spawners, the taps and drags that feed the pet, and the reaction family.</summary>
public class PetFeedingTests : EngineTest
{
    readonly AudioSource audio;
    readonly SkinnedMeshRenderer face;
    readonly Transform hand;
    readonly MouseZoon mouth;
    readonly ProductFood[] spawners = new ProductFood[2];
    readonly AudioClip eat = EngineHost.CreateAudioClip("eat", 0.5f);

    public PetFeedingTests()
    {
        PlayerPrefsKey.MoreCloseTime = -1f;
        Add<PLayerStateManager>("State");
        Add<Camera>("Camera").gameObject.tag = "MainCamera";
        GameObject pet = new GameObject("Pet");
        audio = pet.AddComponent<AudioSource>();
        face = pet.AddComponent<SkinnedMeshRenderer>();
        hand = Add<Poser>("RightHand").transform;
        InteractionSystem hands = pet.AddComponent<InteractionSystem>();
        hands.rightHand = hand;
        mouth = Add<MouseZoon>("Mouth");
        mouth.gameObject.AddComponent<BoxCollider>();
        mouth._eat_food = eat;
        mouth.playerRender = face;
        PLayerReactionCollection grab = Add<PLayerReactionCollection>("GrabFood");
        // A tap's reaction hands the food to the pet's hand through the interaction system.
        grab.reactions = new PlayerReaction[] { new PLayerFinalIkTransferReaction { interactionSystem = hands } };

        GameObject apple = new GameObject("Apple");
        // The click trigger waits 0.5 s, which the first test's 0.6 s run outlasts.
        apple.AddComponent<ClickFoodTrigger>().Delay_Time = 0.5f;
        apple.AddComponent<TouchMoveFoodTrigger>();
        apple.AddComponent<DelayRemoveFood>();
        // The mouth is the food's interaction recipient.
        apple.AddComponent<InteractionObject>().recipients = new[] { mouth.gameObject };
        EngineHost.RegisterPrefab("Apple", apple);
        GameObject kitchen = new GameObject("Kitchen");
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i] = Add<ProductFood>("Spawner" + i);
            spawners[i].transform.parent = kitchen.transform;
            // The spawners sit at x = -1 and x = 1.
            spawners[i].transform.position = new Vector3(i * 2 - 1, 0, 0);
            spawners[i].foodlist = new List<GameObject> { apple };
            spawners[i].clickreactioncollection = grab;
            spawners[i].move_target = mouth.transform;
        }
        mouth.productfoods = spawners;
        // One frame lets each spawner create its first food, so Food can find it among the
        // spawner's children.
        EngineHost.Frame();
    }

    /// <summary>The tutorial, with both steps' hints hidden.</summary>
    internal static UIGuide Guide()
    {
        UIGuide guide = Add<UIGuide>("Guide");
        guide.kitchenroom_step = new GameObject("KitchenStep");
        guide.bathroom_step = new GameObject("BathroomStep");
        guide.kitchenroom_step.SetActive(false);
        guide.bathroom_step.SetActive(false);
        return guide;
    }

    GameObject Food(int spawner)
    {
        return spawners[spawner].GetComponentInChildren<ClickFoodTrigger>().gameObject;
    }

    int Foods(int spawner)
    {
        return spawners[spawner].GetComponentsInChildren<ClickFoodTrigger>().Length;
    }

    float Hunger
    {
        get { return PLayerStateManager.instance.PlayerValueHunger; }
    }

    [Fact]
    public void ATapHandsTheFoodToThePetWhoEatsItAndTheSpawnerRefills()
    {
        GameObject apple = Food(0), pear = Food(1);
        Vector3 start = apple.transform.position;
        // After the first tap and 0.6 s, hunger reads 30, the baseline the later meals each add 15
        // to.
        EngineHost.Click(apple);
        EngineHost.Run(0.6f);
        Assert.Equal(30f, Hunger);

        // The tap that ends a drag is swallowed; the next one takes the food.
        EngineHost.Pointer(apple, EventTriggerType.Drag);
        EngineHost.Click(apple);
        EngineHost.Frame();
        Assert.Equal(30f, Hunger);
        EngineHost.Click(apple);
        EngineHost.Frame();
        Assert.Same(hand, apple.transform.parent);
        // A meal raises hunger by 15 (30 to 45), leaves the food in the hand, plays the eat clip
        // once and sets face shape 8 to 100.
        Assert.Equal(45f, Hunger);
        Assert.Equal(new[] { eat }, audio.playedOneShots);
        Assert.Equal(100f, face.GetBlendShapeWeight(8));

        // Every spawner waits 3 s before the next meal.
        EngineHost.Click(pear);
        EngineHost.Frame();
        Assert.Equal(45f, Hunger);
        // Within 1.3 s shape 8 is back to 0, the apple is destroyed, the hand pose is released and
        // spawner 0 has a new apple at the old place.
        EngineHost.Run(0.3f);
        Assert.Equal(0f, face.GetBlendShapeWeight(8));
        EngineHost.Run(1f);
        Assert.True(apple == null);
        Assert.Equal(0f, hand.GetComponent<Poser>().weight);
        Assert.Equal(start, Food(0).transform.position);
        Assert.Equal(1, Foods(1));

        // About 3.3 s after the first meal, the other spawner feeds again: 45 to 60.
        EngineHost.Run(2f);
        EngineHost.Click(pear);
        EngineHost.Frame();
        Assert.Equal(60f, Hunger);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void FoodDroppedOnTheMouthIsEatenAndElsewhereGoesBack(bool onMouth, bool tutorial)
    {
        UIGuide guide = tutorial ? Guide() : null;
        GameObject apple = Food(0);
        Vector3 start = apple.transform.position;
        EngineHost.Pointer(apple, EventTriggerType.BeginDrag);
        // Moving the pointer before the drag event makes the food leave its start position.
        EngineHost.MousePosition = new Vector3(700, 400, 0);
        EngineHost.Pointer(apple, EventTriggerType.Drag);
        Assert.NotEqual(start, apple.transform.position);
        Collider hit = onMouth ? mouth.GetComponent<Collider>() : Add<BoxCollider>("Table");
        // The raycast at the end of the drag decides where the food was dropped: on the mouth or
        // on the table.
        EngineHost.SetRaycastHit(hit, Vector3.zero);
        EngineHost.Pointer(apple, EventTriggerType.EndDrag);
        EngineHost.Run(1.1f);

        Assert.Equal(onMouth ? 45f : 30f, Hunger);
        Assert.Equal(!onMouth, apple != null);
        // Refilled a second after a meal, unless the tutorial runs.
        Assert.Equal(onMouth && tutorial ? 0 : 1, Foods(0));
        if (!(onMouth && tutorial))
        {
            Assert.Equal(start, Food(0).transform.position);
        }
        if (tutorial)
        {
            // With the tutorial running, a drop leaves the kitchen step shown and the bathroom
            // step hidden.
            Assert.True(guide.kitchenroom_step.activeSelf);
            Assert.False(guide.bathroom_step.activeSelf);
        }
    }

    [Fact]
    public void EachReactionRunsAfterItsOwnDelay()
    {
        // The image of the FadeIn object is the cover whose alpha shows the fade.
        Image cover = Add<FadeIn>("Fade").GetComponent<Image>();
        Camera room = Add<Camera>("RoomCamera"), closeup = Add<Camera>("CloseupCamera");
        GameObject pet = new GameObject("Pet"), pose = new GameObject("PetCloseup"), back = new GameObject("Back");
        closeup.gameObject.SetActive(false);
        pose.SetActive(false);
        back.SetActive(false);
        InteractionSystem hands = Add<InteractionSystem>("Hands");
        InteractionObject ball = Add<InteractionObject>("Ball");
        AudioClip cheer = EngineHost.CreateAudioClip("cheer", 1f);
        PLayerReactionCollection reactions = Add<PLayerReactionCollection>("Reactions");
        // The change reaction fires at 0.5 s and swaps pet and camera 1 s after that, at 1.5 s;
        // the effect reaction fires at 1 s.
        reactions.reactions = new PlayerReaction[]
        {
            new PLayerFinalIkEnterReaction { delay = 0.5f, interactionSystem = hands, interactionObj = ball },
            new PLayerEffectReaction { delay = 1f },
            new PLayerChangeReaction
            {
                delay = 0.5f, delay_to_changereaction = 1f, _clip = cheer, buttonback = back,
                currentplayer = pet, currentcamera = room, nextplayer = pose, nextcamera = closeup,
            },
            new PlayerAnimationreaction(),
        };
        EngineHost.Frame();
        reactions.React();

        // At 0.4 s nothing has happened. By 0.6 s the ball is in the hands and the cheer has
        // played through the pet's AudioSource.
        EngineHost.Run(0.4f);
        Assert.Null(ball.transform.parent);
        Assert.Empty(audio.playedOneShots);
        EngineHost.Run(0.2f);
        Assert.Same(hands.transform, ball.transform.parent);
        Assert.Equal(new[] { cheer }, audio.playedOneShots);
        EngineHost.Run(0.5f);
        // At 1.1 s the cover is nearly opaque and the pet is still shown.
        Assert.InRange(cover.alpha, 0.9f, 0.99f);
        Assert.True(pet.activeSelf);
        EngineHost.Run(0.5f);
        // At 1.6 s the swap has happened: pet and room camera off, close-up pose, close-up camera
        // and back button on. By 3.6 s the cover has faded out.
        Assert.Equal("False False True True True", string.Join(" ", new[] { pet, room.gameObject, pose, closeup.gameObject, back }.Select(g => g.activeSelf)));
        EngineHost.Run(2f);
        Assert.Equal(0f, cover.alpha);
    }
}
