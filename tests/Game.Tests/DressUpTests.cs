/*
 * Checks how dresses are chosen and worn. On the dress screen, UIDressUp and PlayerDressUp preview
 * dresses in a wrapping cycle and save the choice only when it is confirmed. A poodle wardrobe
 * swaps body and ear textures, with the saved index clamped into range. PlayerDress puts the saved
 * dress on the pet and blinks it through a blend shape unless the pet is in the bedroom.
 */
using System.Linq;
using CrazyMinnow.SALSA;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The dress screen's preview and confirm, and the saved dress on the pet that blinks.</summary>
public class DressUpTests : EngineTest
{
    readonly Material[] dresses = { new Material(), new Material(), new Material() };

    [Fact]
    public void DressesArePreviewedBothWaysAroundAndSavedOnlyOnConfirm()
    {
        // The saved dress is 1, so the screen opens on Blue.
        PlayerPrefsKey.SetPlayerCurrentDress(1);
        SkinnedMeshRenderer skirt = Add<SkinnedMeshRenderer>("Skirt");
        PlayerDressUp wardrobe = skirt.gameObject.AddComponent<PlayerDressUp>();
        wardrobe._meshrender = skirt;
        wardrobe._replace_dress_material = dresses;
        wardrobe._replace_dress_name = new[] { "Red", "Blue", "Gold" };
        UIDressUp ui = Add<UIDressUp>("DressUI");
        ui.playerdress = wardrobe;
        ui.downpanel = new GameObject("DownPanel");
        ui.downpanel.SetActive(false);
        ui.dress_name = Add<UILabel>("DressName");
        ui.current = new GameObject("Current");
        ui.sure = new GameObject("Sure");
        // The string holds the shown name, whether the "current" and "sure" markers are on, the
        // index of the material on the skirt, and the saved dress index.
        string Shown() => string.Join(" ", ui.dress_name.text, ui.current.activeSelf, ui.sure.activeSelf, System.Array.IndexOf(dresses, skirt.material), PlayerPrefsKey.GetPlayerCurrentDress());

        // The down panel only appears after a short delay, so 0.6 seconds pass first.
        EngineHost.Run(0.6f);
        Assert.True(ui.downpanel.activeSelf);
        Assert.Equal("Blue True False 1 1", Shown());
        ui.ButtonRight();
        // Previewing another dress changes the skirt but not the saved index, and swaps the
        // current marker for the confirm button.
        Assert.Equal("Gold False True 2 1", Shown());
        ui.ButtonRight();
        // Right from the last dress wraps to the first, and Left from the first back to the last.
        Assert.Equal("Red False True 0 1", Shown());
        ui.ButtonLeft();
        Assert.Equal("Gold False True 2 1", Shown());
        ui.ButtonSure();
        // Confirming saves index 2 and shows the current marker again.
        Assert.Equal("Gold True False 2 2", Shown());

        ui.ButtonClose();
        // Leaving loads GameScene, which is active after one frame.
        EngineHost.Frame();
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(7, 2)]
    [InlineData(-3, 0)]
    public void APoodleTakesTheSavedDressClampedIntoRange(int saved, int shown)
    {
        // Out-of-range saved values are clamped: 7 to the last of three dresses, 2, and -3 to 0.
        PlayerPrefsKey.SetPlayerCurrentDress(saved);
        Texture[] body = { new Texture(), new Texture(), new Texture() }, ears = { new Texture(), new Texture(), new Texture() };
        PlayerDressUp wardrobe = Add<PlayerDressUp>("Poodle");
        wardrobe.is_replace_poodle = true;
        wardrobe._meshrender_body = wardrobe.gameObject.AddComponent<SkinnedMeshRenderer>();
        wardrobe._meshrender_other = new[] { Add<SkinnedMeshRenderer>("Ears") };
        wardrobe._replace_dress_texture_body = body;
        wardrobe._replace_dress_texture_other = ears;
        EngineHost.Frame();
        Assert.Same(body[shown], wardrobe._meshrender_body.material.mainTexture);
        Assert.Same(ears[shown], wardrobe._meshrender_other[0].material.mainTexture);
        wardrobe.ChangeDressRight();
        // Stepping right wraps around; from 2 it lands on 0.
        Assert.Same(body[(shown + 1) % 3], wardrobe._meshrender_body.material.mainTexture);
    }

    [Theory]
    [InlineData(PLayerStateManager.Room.LivingRoom, 2)]
    [InlineData(PLayerStateManager.Room.BedRoom, 0)]
    public void ThePetWearsTheSavedDressAndBlinksEveryThreeSecondsOutsideTheBedroom(PLayerStateManager.Room room, int blinks)
    {
        EngineHost.ProductName = "Dalmatian";
        PlayerPrefsKey.SetPlayerCurrentDress(2);
        Add<PLayerStateManager>("State").SetCurrentRoom(room);
        PlayerDressUp wardrobe = Add<PlayerDressUp>("Wardrobe");
        wardrobe._replace_dress_material = dresses;
        GameObject pet = new GameObject("Pet");
        // The pet is inactive while its components are set up, so their start-up runs only after
        // the fields are assigned.
        pet.SetActive(false);
        RandomEyes3D eyes = pet.AddComponent<RandomEyes3D>();
        PlayerDress dress = pet.AddComponent<PlayerDress>();
        dress.playerdress = wardrobe;
        dress._meshrender = pet.AddComponent<SkinnedMeshRenderer>();
        pet.SetActive(true);

        // Records blend shape 7 on each of 210 frames; a weight of 100 means the eyes are shut.
        float[] eyesShut = Enumerable.Range(0, 210).Select(i => { EngineHost.Frame(); return dress._meshrender.GetBlendShapeWeight(7); }).ToArray();
        Assert.Same(dresses[2], dress._meshrender.material);
        // In the bedroom the random blinking of RandomEyes3D stays on and PlayerDress makes no
        // blinks of its own.
        Assert.Equal(blinks == 0, eyes.randomBlink);
        // Counts only the frames where the eyes shut after being open, so a blink that lasts
        // several frames counts once.
        Assert.Equal(blinks, eyesShut.Where((w, i) => w == 100f && (i == 0 || eyesShut[i - 1] == 0f)).Count());
        // The run ends with the eyes open.
        Assert.Equal(0f, eyesShut.Last());
    }
}
