/*
 * Drives the farm scene through a test host. The constructor makes one UIFarm with its experience
 * bar and two hidden tips. Each test then builds a fresh Farm with three FarmField children and
 * clicks fields, picks a plant tag, opens fields and runs time, checking locks, signs, plant
 * clones and the bar. Experience and the unlocked count persist through PlayerPrefs, so destroying
 * the farm and building it again stands for the next start. The bar reads experience divided by
 * 100.
 */
using UnityEngine;
using Xunit;

public class FarmTests : EngineTest
{
    /// <summary>
    /// The tests read the farm's results from this shared UIFarm. Its two tips start inactive so a
    /// test can see them turn on.
    /// </summary>
    UIFarm ui;

    public FarmTests()
    {
        ui = Add<UIFarm>("UIFarm");
        ui.expprogress = Add<UIProgressBar>("ExpBar");
        ui.reclanimedtip = new GameObject("ReclanimedTip");
        ui.growtip = new GameObject("GrowTip");
        ui.reclanimedtip.SetActive(false);
        ui.growtip.SetActive(false);
        Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
        UICamera.currentCamera = Add<Camera>("UICamera");
    }

    /// <summary>
    /// Makes a named object parented under parent. The tests later find children and clones by
    /// these names.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // The farm scene with three fields: the objects are built inactive and woken together, as a
    // scene load does.
    static Farm Scene(out FarmField[] fields)
    {
        GameObject root = new GameObject("Farm");
        root.SetActive(false);
        root.AddComponent<AudioSource>();
        fields = new FarmField[3];
        for (int i = 0; i < fields.Length; i++)
        {
            // Each field gets Lock, Next and Select children. Select starts hidden, so seeing it
            // on means the field was picked.
            GameObject go = Child(root, "Field" + i);
            go.transform.position = new Vector3(2 * i, 0, 5);
            fields[i] = go.AddComponent<FarmField>();
            fields[i].lockfield = Child(go, "Lock");
            fields[i].nextfield = Child(go, "Next");
            fields[i].selectsign = Child(go, "Select");
            fields[i].selectsign.SetActive(false);
        }
        Farm farm = root.AddComponent<Farm>();
        farm.nextfarmfieldsige = new GameObject("NextSign").transform;
        farm.openfarmfield = new GameObject("OpenEffect").transform;
        farm.plantbeets = new[] { new GameObject("Beet") };
        farm.plantcorn = new[] { new GameObject("Corn") };
        farm.uiplant = new[] { new GameObject("BeetButton").transform, new GameObject("CornButton").transform };
        // The locked-field clip is named Locked so the test can pick it out among the
        // AudioSource's one-shots.
        farm._clipunselectfield = EngineHost.CreateAudioClip("Locked", 0.1f);
        root.SetActive(true);
        // One frame lets the new components run Start before the test acts.
        EngineHost.Frame();
        return farm;
    }

    [Fact]
    public void FieldsOpenInOrderAndThePlantedOnesComeBackOnTheNextStart()
    {
        Farm farm = Scene(out FarmField[] fields);
        // A fresh start has full experience and field 0 open. Field 1 is marked next: it stays
        // locked, shows Next, and the sign is moved under it.
        Assert.Equal(1f, ui.expprogress.value);
        Assert.False(fields[0].lockfield.activeSelf);
        Assert.True(fields[1].nextfield.activeSelf && fields[1].lockfield.activeSelf);
        Assert.Same(fields[1].transform, farm.nextfarmfieldsige.parent);

        // Clicking a locked field selects nothing and plays the Locked clip.
        EngineHost.Click(fields[1].gameObject);
        Assert.False(fields[1].selectsign.activeSelf);
        Assert.Equal("Locked", farm.GetComponent<AudioSource>().playedOneShots[0].name);

        // Tag 1 picks corn, matching the order of uiplant. After 1.5 s the clone sits at the
        // field's origin and the field is selected.
        farm.SetCurrentPlantTag(1);
        EngineHost.Click(fields[0].gameObject);
        EngineHost.Run(1.5f);
        Transform corn = fields[0].transform.Find("Corn(Clone)");
        Assert.Equal(Vector3.zero, corn.localPosition);
        Assert.True(fields[0].selectsign.activeSelf);

        // Opening drops the bar to 0.1, which is 10 experience, and unlocks field 1. Once the
        // effect ends, the sign moves on to field 2.
        farm.OpenNewField();
        Assert.Equal(0.1f, ui.expprogress.value, 3);
        Assert.False(fields[1].lockfield.activeSelf);
        EngineHost.Run(2.5f);
        Assert.False(farm.openfarmfield.gameObject.activeSelf);
        Assert.Same(fields[2].transform, farm.nextfarmfieldsige.parent);

        // Selection moves: field 0's sign goes off as field 1's comes on.
        farm.SetCurrentPlantTag(0);
        EngineHost.Click(fields[1].gameObject);
        Assert.False(fields[0].selectsign.activeSelf);
        Assert.True(fields[1].selectsign.activeSelf);
        Assert.NotNull(fields[1].transform.Find("Beet(Clone)"));

        // With 10 experience this open fails: reclanimedtip shows and field 2 stays locked.
        farm.OpenNewField();
        Assert.True(ui.reclanimedtip.activeSelf);
        Assert.True(fields[2].lockfield.activeSelf);

        // On the rebuild, experience, both plants and the locks come back from saved data. The
        // corn is at once in place, and field 2 is still next and bare.
        Object.DestroyImmediate(farm.gameObject);
        Scene(out fields);
        Assert.Equal(0.1f, ui.expprogress.value, 3);
        Assert.Equal(Vector3.zero, fields[0].transform.Find("Corn(Clone)").localPosition);
        Assert.NotNull(fields[1].transform.Find("Beet(Clone)"));
        Assert.Null(fields[2].transform.Find("Beet(Clone)"));
        Assert.True(fields[2].nextfield.activeSelf);
    }

    // The last field opens like the others; then the sign goes and no further field opens or costs.
    [Fact]
    public void TheLastFieldOpensAndThenNoMore()
    {
        // Two fields are unlocked already, so the next open reaches the last one.
        PlayerPrefs.SetInt("FarmFieldUnLuckNum", 2);
        Farm farm = Scene(out FarmField[] fields);
        farm.OpenNewField();
        EngineHost.Run(2.5f);
        Assert.False(fields[2].lockfield.activeSelf);
        Assert.False(farm.openfarmfield.gameObject.activeSelf || farm.nextfarmfieldsige.gameObject.activeSelf);

        // Experience clamps at 100. A further open then leaves the bar full and the saved count at
        // 3.
        farm.ChangeCurrentExp(100f);
        farm.OpenNewField();
        Assert.Equal(1f, ui.expprogress.value);
        Assert.Equal(3, PlayerPrefsKey.GetFameFieldUnLockNum());
    }

    [Theory]
    [InlineData(10f, true)]
    [InlineData(9f, false)]
    public void PlantingAnEmptyFieldNeedsTenExperience(float exp, bool planted)
    {
        // No tag is set, so a beet is tried. At 9 experience the field stays unused and growtip
        // shows instead.
        PlayerPrefsKey.SetFameExpNum(exp);
        Farm farm = Scene(out FarmField[] fields);

        EngineHost.Click(fields[0].gameObject);

        Assert.Equal(planted, fields[0].GetFieldIsUse());
        Assert.Equal(planted, fields[0].transform.Find("Beet(Clone)") != null);
        Assert.Equal(!planted, ui.growtip.activeSelf);
    }

    [Theory]
    [InlineData(50f, 100f, 100f)]
    [InlineData(-60f, 50f, 0f)]
    public void ExperienceStaysWithinZeroAndAHundredAndIsSaved(float change, float start, float expected)
    {
        // 50 + 50 clamps to 100 and 50 − 60 clamps to 0. Both the saved value and the bar (value /
        // 100) follow.
        PlayerPrefsKey.SetFameExpNum(start);
        Farm farm = Scene(out FarmField[] fields);

        farm.ChangeCurrentExp(change);

        Assert.Equal(expected, PlayerPrefsKey.GetFameExpNum());
        Assert.Equal(expected / 100f, ui.expprogress.value, 3);
    }
}
