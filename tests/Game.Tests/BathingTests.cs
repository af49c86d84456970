/*
 * Exercises the pet's washing: the shower's foam, the nozzle that rinses it, the timed bath,
 * dragged pieces and the toothbrush. The constructor builds a shared scene of a state manager, a
 * tagged camera and a pet collider. Each test then wires triggers to reaction collections through
 * Reactions and drives them with pointer events, raycast hits and frames. Results are read back
 * from the pet's children and the Clean value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The shower's foam, the nozzle that rinses it, the bath that StateTrigger runs, and the toothbrush.</summary>
public class BathingTests : EngineTest
{
    /// <summary>
    /// The pet's collider is the raycast target that foam lands on and that the rinse and brushing
    /// act on.
    /// </summary>
    readonly BoxCollider pet;

    public BathingTests()
    {
        Add<PLayerStateManager>("State");
        // Tagging it MainCamera lets Camera.main find it.
        Add<Camera>("Camera").gameObject.tag = "MainCamera";
        pet = Add<BoxCollider>("Pet");
        // The towel in the foam test never gets this layer, and its hit makes no foam.
        pet.gameObject.layer = LayerMask.NameToLayer("AniPlayer");
        pet.gameObject.AddComponent<AudioSource>();
    }

    static float Clean
    {
        // Read fresh on each access, so a test can compare values before and after frames.
        get { return PLayerStateManager.instance.PlayerValueClean; }
    }

    static PLayerReactionCollection Reactions(PlayerReaction reaction)
    {
        // The reaction's type name becomes the object's name, and the collection holds exactly
        // that one reaction.
        PLayerReactionCollection reactions = Add<PLayerReactionCollection>(reaction.GetType().Name);
        reactions.reactions = new[] { reaction };
        return reactions;
    }

    static void Drag(GameObject go, int frames)
    {
        // Each frame gets exactly one Drag event, so frames counts drag steps.
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Pointer(go, EventTriggerType.Drag);
            EngineHost.Frame();
        }
    }

    [Fact]
    public void TheShowerFoamsThePetUpToTwentyAndTheNozzleRinsesTheFoamNearItsDepth()
    {
        GameObject foam = new GameObject("Foam");
        // The prefab's half scale is checked on the first foam made.
        foam.transform.localScale = Vector3.one * 0.5f;
        EngineHost.RegisterPrefab("Foam", foam);
        FoamFactory foams = Add<FoamFactory>("FoamFactory");
        foams.foam = new[] { foam };
        TouchMoveTrigger shower = Add<TouchMoveTrigger>("Shower");
        shower.playmovereactioncollection = Reactions(new PLayerMoveTowerReaction { foamfactory = foams });
        GameObject water = new GameObject("Water");
        water.SetActive(false);
        TouchMoveTrigger nozzle = Add<TouchMoveTrigger>("Nozzle");
        nozzle.playmovereactioncollection = Reactions(new PLayerMoveNozzleReaction { foamfactory = foams, nozzle = nozzle.transform, water = water });
        nozzle.playmoveendreactioncollection = Reactions(new PLayerMoveEndNozzleReaction { water = water });
        Collider towel = Add<BoxCollider>("Towel");
        EngineHost.Frame();

        // Each point is held 8 frames, one foam per 0.2 s: the towel is not the pet, and the last point is too near the first.
        EngineHost.SetRaycastHit(towel, Vector3.zero);
        Drag(shower.gameObject, 8);
        // Three of the four points make foam; the towel hit before the loop makes none.
        foreach (Vector3 point in new[] { Vector3.zero, Vector3.right, new Vector3(0, 1, 1), new Vector3(0.1f, 0, 0) })
        {
            EngineHost.SetRaycastHit(pet, point);
            Drag(shower.gameObject, 8);
        }
        // Runs past the last 0.2 s foam interval so the final pending foam is placed.
        EngineHost.Run(0.3f);
        Transform[] made = pet.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren includes the pet's own transform, so 4 means the pet plus three
        // foams.
        Assert.Equal(4, made.Length);
        Assert.Equal(Vector3.one * 0.5f, made[1].localScale);

        // Two foams at the nozzle's depth go, each worth (100 - 30) / 3.
        Drag(nozzle.gameObject, 15);
        Assert.True(water.activeSelf);
        EngineHost.ClearRaycastHit();
        EngineHost.Pointer(nozzle.gameObject, EventTriggerType.EndDrag);
        EngineHost.Frame();
        Assert.False(water.activeSelf);
        Transform[] left = pet.GetComponentsInChildren<Transform>();
        // Only the foam at depth 1 is left, so with the pet itself there are two transforms.
        Assert.Equal(new Vector3(0, 1, 1), left[1].position);
        Assert.Equal(2, left.Length);
        // 70/3 per foam is about 23.333, so 30 plus two foams is about 76.667, compared to three
        // decimal places.
        Assert.Equal(30f + 2 * 70f / 3, Clean, 3);

        // Only one foam is left, yet 25 requests end at 21 transforms: the pet plus the cap of
        // twenty foams.
        for (int i = 0; i < 25; i++)
        {
            foams.ProductFoam(pet.transform, new Vector3(i * 0.3f, 5, 0));
        }
        Assert.Equal(21, pet.GetComponentsInChildren<Transform>().Length);
    }

    [Theory]
    [InlineData(50f, false, "50,55,60,65,70,75,80,85,90,95,100")]
    [InlineData(60f, false, "60")]
    [InlineData(50f, true, "50")]
    public void TheBathWashesADirtyPetInStepsOfFiveOrPlaysTheGuide(float clean, bool tutorial, string steps)
    {
        // Passing the difference lands the value exactly on clean, whatever it was before.
        PLayerStateManager.instance.ChangeValueClean(clean - Clean);
        UIGuide guide = tutorial ? PetFeedingTests.Guide() : null;
        BathRoomUIControl bathroom = Add<BathRoomUIControl>("BathRoomUI");
        bathroom.closeups = new GameObject[0];
        // The chained assignment makes all three fields point at one object.
        bathroom.mainplayer = bathroom.maincamera = bathroom.buttonback = new GameObject("Player");
        bathroom.menu = new GameObject("Menu");
        GameObject washing = new GameObject("WashingPet"), room = new GameObject("BathRoom");
        washing.SetActive(false);
        room.SetActive(false);
        StateTrigger bath = room.AddComponent<StateTrigger>();
        bath.deleytime = 1f;
        bath.playreactioncollection = Reactions(new PLayerChangeReaction { nextplayer = washing });
        bath.playreactioncollectionExit = Reactions(new PLayerChangeReaction { currentplayer = washing });
        EngineHost.Frame();

        room.SetActive(true);
        // 1.1 s passes the trigger's 1 s deleytime, so the enter reactions have run.
        EngineHost.Run(1.1f);
        Assert.Equal(!tutorial && clean <= 55, washing.activeSelf);
        Assert.Equal(tutorial || clean > 55, bathroom.menu.activeSelf);
        // Comparing to tutorial && ... checks the guide steps only when a guide exists; without
        // one, both sides are false.
        Assert.Equal(tutorial, tutorial && guide.bathroom_step.activeSelf && !guide.kitchenroom_step.activeSelf);
        List<float> seen = new List<float> { clean };
        // 240 frames give a wash from 50 time to reach 100 in steps of five.
        for (int i = 0; i < 240; i++)
        {
            EngineHost.Frame();
            // Only changes are recorded, so a value that never moves leaves one entry, as in the
            // rows with 60 or the tutorial.
            if (Clean != seen[seen.Count - 1])
            {
                seen.Add(Clean);
            }
        }
        Assert.Equal(steps, string.Join(",", seen));
        Assert.False(washing.activeSelf);
    }

    // A piece grabbed 0.2 above its pivot keeps that offset while dragged.
    [Fact]
    public void ADraggedPieceKeepsItsGrabOffset()
    {
        GameObject go = new GameObject("Sponge");
        go.transform.position = new Vector3(0, 0, 2);
        go.AddComponent<TouchMoveZoneTrigger>();
        EngineHost.Frame();
        // The first pass begins the drag at y 380, and the next two drag to 400 and 420.
        for (int i = 0; i <= 2; i++)
        {
            EngineHost.MousePosition = new Vector3(640, 380 + 20 * i, 0);
            if (i == 0)
                EngineHost.Pointer(go, EventTriggerType.BeginDrag);
            else
                Drag(go, 1);
        }
        Assert.Equal(0.4f, go.transform.position.y, 3);
    }

    [Fact]
    public void TheToothbrushJumpsToTheMouthBrushesWithinItsZoneAndJumpsBack()
    {
        Animator brushing = Add<Animator>("PetFace");
        Transform rest = new GameObject("BrushRest").transform, mouth = new GameObject("BrushMouth").transform;
        rest.position = new Vector3(0, -1, 0);
        mouth.position = new Vector3(0, 0, 2);
        GameObject paste = new GameObject("Toothpaste");
        paste.SetActive(false);
        GameObject go = new GameObject("Toothbrush");
        go.transform.position = rest.position;
        TouchToothBrushMoveZoneTrigger brush = go.AddComponent<TouchToothBrushMoveZoneTrigger>();
        brush.toothbrush_start = rest;
        brush.toothbrush_end = mouth;
        brush.proam_obj = paste;
        // The second component of the bounds limits z, which ends at 2.5.
        brush.boundaryMin = new Vector2(-0.5f, 1.5f);
        brush.boundaryMax = new Vector2(0.5f, 2.5f);
        brush.playmovereactioncollection = Reactions(new PLayerMoveToothBrushReaction { toothbrush = go.transform, playertoothbrush = brushing, movezone = brush });
        EngineHost.Frame();

        EngineHost.Pointer(go, EventTriggerType.BeginDrag);
        // One second lets the brush finish its jump to the mouth and show the paste.
        EngineHost.Run(1f);
        Assert.True(paste.activeSelf);
        Assert.Equal(mouth.position, go.transform.position);

        // The pointer goes 0.3 up a frame; the brush stays at its x and within the zone.
        for (int i = 1; i <= 15; i++)
        {
            EngineHost.MousePosition = new Vector3(640, 360 + 30 * i, 0);
            Drag(go, 1);
        }
        Vector3 p = go.transform.position;
        // Fifteen 0.3 steps would go far past the zone, so z stops at boundaryMax.y while x stays
        // at 0.
        Assert.Equal(new Vector3(0, 0.5f, 2.5f), p);
        Assert.Equal(30f, brushing.GetFloat("BlendY"), 3);
        // BlendX follows z: -20 × 2.5 = -50.
        Assert.Equal(-20f * p.z, brushing.GetFloat("BlendX"), 3);
        Assert.Equal(34f, Clean);

        // The pet is under the pointer when the drag ends.
        EngineHost.SetRaycastHit(pet, Vector3.zero);
        EngineHost.Pointer(go, EventTriggerType.EndDrag);
        // The paste is hidden at EndDrag itself, before the brush's one-second return.
        Assert.False(paste.activeSelf);
        EngineHost.Run(1f);
        Assert.Equal(rest.position, go.transform.position);
    }
}
