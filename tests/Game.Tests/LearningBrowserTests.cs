/*
 * Tests for the learning browsers. Each test builds the components in an EngineHost scene and runs
 * a frame so each browser's start-up spawns its first items. It then pages with positiveCarIndex
 * and negativeCarIndex and checks which items are spawned, in which slot, and whether the info
 * panel's description is still being spoken. InfoPanel sets up that description. Slots and Names
 * reduce spawn points and spawned items to positions and a space-separated string the assertions
 * can compare.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LearningBrowserTests : EngineTest
{
    // The info panel, shown or not, with a description being spoken.
    private static TextToSpeech InfoPanel(bool shown)
    {
        UICognizeInfo info = Add<UICognizeInfo>("UICognizeInfo");
        info.UISinglePanel = new GameObject("UISinglePanel");
        info.UISinglePanel.SetActive(shown);
        info.Speach = Add<TextToSpeech>("TextToSpeech");
        // The description is started before returning, so a test can later use IsSpeaking to tell
        // whether a page turn stopped it.
        info.Speach.SpeakOutNormal("A circle is round.");
        return info.Speach;
    }

    private static Transform[] Slots()
    {
        // Six slots at x = 0..5, so the slot an item sits in can be read from its x position
        // alone; the fifth item, for example, sits at (4, 0, 0).
        return Enumerable.Range(0, 6).Select(i => new GameObject("Slot" + i) { transform = { position = new Vector3(i, 0, 0) } }.transform).ToArray();
    }

    private static string Names(GameObject[] items)
    {
        // Missing or destroyed items, which Unity's bool conversion treats as false, print as "-",
        // and the "(Clone)" suffix that Instantiate adds is stripped, so a half-empty page reads
        // as "A B C - - -".
        return string.Join(" ", items.Select(o => o ? o.name.Replace("(Clone)", "") : "-"));
    }

    [Fact]
    public void CognizeShapePagesTheShapesSixAtATimeBothWaysAndBackClearsThem()
    {
        TextToSpeech tts = InfoPanel(true);
        CognizeShape shapes = Add<CognizeShape>("CognizeShape");
        shapes.spawnTransform = Slots();
        // This first frame runs the browser's start-up, which fills the six slots with the first
        // page.
        EngineHost.Frame();
        Assert.Equal("Circle Diamond Heart Oval Rectangle Square", Names(shapes.CurrentItems));
        Assert.Equal(new Vector3(4, 0, 0), shapes.CurrentItems[4].transform.position);

        // The page after the first starts at index 6 of the eight shapes, so it wraps back to
        // Circle after Triangle.
        shapes.positiveCarIndex();
        Assert.False(tts.IsSpeaking());
        Assert.Equal("Star Triangle Circle Diamond Heart Oval", Names(shapes.CurrentItems));
        shapes.negativeCarIndex();
        Assert.Equal("Circle Diamond Heart Oval Rectangle Square", Names(shapes.CurrentItems));
        // Going back from the first page wraps to start index 0 - 6 = -6, which is 2 modulo 8, so
        // the page begins with Heart.
        shapes.negativeCarIndex();
        Assert.Equal("Heart Oval Rectangle Square Star Triangle", Names(shapes.CurrentItems));
        EngineHost.Frame();
        // Only six clones remain after the frame, so each page turn must destroy the previous
        // page's items rather than add to them.
        Assert.Equal(6, Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name.EndsWith("(Clone)")));

        // The frame is needed before the check because Unity destroys objects at the end of the
        // frame.
        shapes.BackToSelect();
        EngineHost.Frame();
        Assert.Equal("- - - - - -", Names(shapes.CurrentItems));
    }

    [Fact]
    public void ShowItemsWrapsAFolderOfFewerThanSixAndBackReturnsToTheSelection()
    {
        // Three prefabs are registered under one folder, so LoadItems finds fewer items than there
        // are slots.
        foreach (string name in new[] { "A", "B", "C" })
        {
            EngineHost.RegisterPrefab("Few/" + name, new GameObject(name));
        }
        // The panel is hidden here, and the test expects the description to keep playing through
        // the page turns that follow.
        TextToSpeech tts = InfoPanel(false);
        ShowItems items = Add<ShowItems>("ShowItems");
        items.spawnTransform = Slots();
        items.ItemSelectPanel = new GameObject("ItemSelectPanel");
        items.SelectButtonPanel = new GameObject("SelectButtonPanel");
        items.BackButton = new GameObject("BackButton");

        // Loading swaps the panels: the selection is hidden and the select and back buttons are
        // shown.
        items.LoadItems("Few");
        Assert.False(items.ItemSelectPanel.activeSelf);
        Assert.True(items.SelectButtonPanel.activeSelf && items.BackButton.activeSelf);
        Assert.Equal("A B C - - -", Names(items.CurrentItems));
        // After a page turn the three items repeat to fill all six slots, and turning back gives
        // the same page because three divides six.
        items.positiveCarIndex();
        Assert.Equal("A B C A B C", Names(items.CurrentItems));
        items.negativeCarIndex();
        Assert.Equal("A B C A B C", Names(items.CurrentItems));
        Assert.True(tts.IsSpeaking());

        items.BackToSelect();
        Assert.True(items.ItemSelectPanel.activeSelf);
        Assert.False(items.SelectButtonPanel.activeSelf || items.BackButton.activeSelf);

        // ItemsList loads the same folder as a plain list, with no padding to six.
        ItemsList list = Add<ItemsList>("ItemsList");
        list.LoadItems("Few");
        Assert.Equal("A B C", Names(list.Items));
    }

    [Fact]
    public void ShowroomCyclesTheTwentyTwoCarsOneAtATime()
    {
        TextToSpeech tts = InfoPanel(true);
        Add<VehicleList>("VehicleList");
        Showroom room = Add<Showroom>("Showroom");
        // A single spawn point: the showroom shows one car at a time.
        room.spawnTransform = new GameObject("Spawn").transform;
        EngineHost.Frame();
        Assert.NotNull(GameObject.Find("Car_1A(Clone)"));

        // Going back from the first car wraps to Car_15A, and the next frame removes Car_1A. Two
        // steps forward then go from Car_15A through Car_1A to Car_2A, which is left as the only
        // car.
        room.negativeCarIndex();
        Assert.False(tts.IsSpeaking());
        EngineHost.Frame();
        Assert.Null(GameObject.Find("Car_1A(Clone)"));
        Assert.NotNull(GameObject.Find("Car_15A(Clone)"));
        room.positiveCarIndex();
        room.positiveCarIndex();
        EngineHost.Frame();
        Assert.Equal(new[] { "Car_2A(Clone)" }, Object.FindObjectsOfType(typeof(GameObject)).Select(o => o.name).Where(n => n.StartsWith("Car")));
    }

    [Fact]
    public void CognizeWeatherCyclesTheFiveWeathersAndShowsOnlyTheirProps()
    {
        TextToSpeech tts = InfoPanel(true);
        CognizeWeather weather = Add<CognizeWeather>("CognizeWeather");
        // Each of the five props is a CognizeProps. FindObjectsOfType returns only active objects,
        // so Single() proves that only the current weather's props are shown.
        weather.weatherCol = Add<Weather_Controller>("Weather");
        weather.BackButton = new GameObject("BackButton");
        weather.Props = Enumerable.Range(1, 5).Select(i => Add<CognizeProps>("Props" + i)).ToArray();
        EngineHost.Frame();
        Assert.Equal("Props1", Object.FindObjectsOfType(typeof(CognizeProps)).Single().name);

        // Going back from weather 1 wraps to 5. Two steps forward then go 5, 1, 2, and
        // CurrentWeatherType follows each step.
        weather.negativeCarIndex();
        Assert.False(tts.IsSpeaking());
        Assert.Equal(5, weather.weatherCol.CurrentWeatherType);
        Assert.Equal("Props5", Object.FindObjectsOfType(typeof(CognizeProps)).Single().name);
        weather.positiveCarIndex();
        weather.positiveCarIndex();
        Assert.Equal(2, weather.weatherCol.CurrentWeatherType);
        Assert.Equal("Props2", Object.FindObjectsOfType(typeof(CognizeProps)).Single().name);

        // Returning to the selection hides the back button.
        weather.BackToSelect();
        Assert.False(weather.BackButton.activeSelf);
    }
}
