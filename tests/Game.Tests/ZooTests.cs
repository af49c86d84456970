/*
 * Tests the pet walkers and the zoo photo flow. AnimalAIControl and AnimalMoveAI must raise the
 * Walk flag and keep the pet inside MoveArea, and AnimalAIControl must stop at its endPosition.
 * ZooAnimalController shows the animals its saved flags allow. On a tap it halts the animal's AI
 * and flies the camera to the animal's camera set. It then takes, saves and shares a screenshot,
 * and on closing it flies the camera back and lets the animal walk again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ZooTests : EngineTest
{
    // The AnimalAIControl on host walks the pet (given its controller and animator) at speed 2 within a
    // MoveArea of that size around the pet.
    static AnimalAIControl Walker(GameObject host, GameObject pet, Vector3 area)
    {
        pet.AddComponent<CharacterController>();
        pet.AddComponent<Animator>();
        AnimalAIControl ai = host.AddComponent<AnimalAIControl>();
        ai.P_Cat = pet;
        ai.MoveArea = new GameObject("MoveArea") { transform = { position = pet.transform.position, localScale = area } };
        ai.MoveTarget = new GameObject("MoveTarget");
        ai.speed = 2f;
        return ai;
    }

    [Fact]
    public void AnimalAIControlWalksThePetToTargetsInsideTheAreaAndStopsThere()
    {
        GameObject pet = new GameObject("P_Cat") { transform = { position = new Vector3(10, 0, 5) } };
        // An area of 4 by 6 centred on (10, 0, 5) spans x 8 to 12 and z 2 to 8, the ranges
        // asserted every frame.
        AnimalAIControl ai = Walker(new GameObject("AI"), pet, new Vector3(4, 1, 6));
        Animator animator = pet.GetComponent<Animator>();

        bool walked = false, arrived = false;
        for (int i = 0; i < 30 * 60; i++)
        {
            EngineHost.Frame();
            Vector3 p = pet.transform.position;
            Assert.InRange(p.x, 8f, 12f);
            Assert.InRange(p.z, 2f, 8f);
            walked |= animator.GetBool("Walk");
            // Arrival counts only after walking began, on a frame with OnMove_Flag false and the
            // pet within 0.4 of endPosition.
            arrived |= walked && !ai.OnMove_Flag && Vector3.Distance(p, ai.endPosition) < 0.4f;
        }

        Assert.True(walked);
        Assert.True(arrived);
    }

    [Fact]
    public void AnimalMoveAIWandersInsideTheAreaInLocalSpace()
    {
        GameObject area = new GameObject("MoveArea");
        // The area sits at the origin with scale 4, so local x and z must stay within 2 of zero;
        // the pet has no parent, so local and world positions match.
        area.transform.localScale = new Vector3(4, 1, 4);
        GameObject pet = new GameObject("P_Dog");
        pet.AddComponent<CharacterController>();
        Animator animator = pet.AddComponent<Animator>();
        AnimalMoveAI ai = Add<AnimalMoveAI>("AI");
        ai.P_Cat = pet;
        ai.MoveArea = area;
        ai.MoveTarget = new GameObject("MoveTarget");
        ai.speed = 2f;

        Vector3 start = pet.transform.position;
        bool walked = false;
        for (int i = 0; i < 30 * 60; i++)
        {
            EngineHost.Frame();
            walked |= animator.GetBool("Walk");
            Assert.InRange(pet.transform.localPosition.x, -2f, 2f);
            Assert.InRange(pet.transform.localPosition.z, -2f, 2f);
        }

        Assert.True(walked);
        Assert.NotEqual(start, pet.transform.position);
    }

    [Fact]
    public void ATappedAnimalIsPhotographedSavedSharedAndWalksAgainAfterClosing()
    {
        // With AnimalHasShown1 set, start-up is expected to activate the lion at index 1 and leave
        // the bear at index 0 inactive.
        PlayerPrefs.SetInt("AnimalHasShown1", 1);
        ZooAnimalController zoo = Add<ZooAnimalController>("ZooController");
        zoo.MenuPanel = new GameObject("MenuPanel");
        zoo.ScreenShotPanel = new GameObject("ScreenShotPanel");
        zoo.PhotoPanel = new GameObject("PhotoPanel");
        zoo.ScreenShotPanel.SetActive(false);
        zoo.PhotoPanel.SetActive(false);
        zoo.TextureShot = Add<UITexture>("TextureShot");
        zoo.CoinLabel = Add<UILabel>("CoinLabel");
        zoo.CameraMove = Add<Camera>("Main Camera").transform;
        zoo.CameraDefault = new GameObject("CameraDefault").transform;
        zoo.customName = "ZooTest";
        // With includeDate false, the saved file is expected to be named customName plus
        // _CameraName.png.
        zoo.includeDate = false;

        GameObject lion = new GameObject("Lion");
        AnimalAIControl ai = Walker(lion, lion, new Vector3(4, 1, 4));
        // The lion starts inactive, so only the controller's start-up can show it.
        lion.SetActive(false);
        GameObject cameraSet = new GameObject("LionCameraSet");
        cameraSet.transform.position = new Vector3(3, 2, -4);
        cameraSet.transform.rotation = Quaternion.Euler(0, 30, 0);
        EventTrigger.Entry tap = new EventTrigger.Entry();
        // One tap calls ClickAnimalBegin with the animal, then ClickAnimalEnd with its camera set,
        // in that order.
        tap.callback.AddListener(data => zoo.ClickAnimalBegin(lion));
        tap.callback.AddListener(data => zoo.ClickAnimalEnd(cameraSet));
        lion.AddComponent<EventTrigger>().triggers.Add(tap);
        GameObject bear = new GameObject("Bear");
        bear.SetActive(false);
        zoo.AnimalList = new[] { bear, lion };

        EngineHost.Frame();
        Assert.True(lion.activeSelf);
        Assert.False(bear.activeSelf);

        EngineHost.Click(lion);
        // The tap disables the AI at once; after 2.1 seconds the camera stands at the camera set
        // and the screenshot panel has replaced the menu.
        Assert.False(ai.enabled);
        EngineHost.Run(2.1f);
        Assert.Equal(cameraSet.transform.position, zoo.CameraMove.position);
        Assert.False(zoo.MenuPanel.activeSelf);
        Assert.True(zoo.ScreenShotPanel.activeSelf);

        // Taking the shot swaps the screenshot panel for the photo panel and puts the captured
        // Texture2D on TextureShot.
        zoo.TakeScreenShot();
        EngineHost.Frame();
        Assert.False(zoo.ScreenShotPanel.activeSelf);
        Assert.True(zoo.PhotoPanel.activeSelf);
        byte[] png = ((Texture2D)zoo.TextureShot.mainTexture).EncodeToPNG();
        // 82.5% x 37.5% of the 1280 x 720 screen.
        Assert.Equal(new byte[] { 0, 0, 4, 32, 0, 0, 1, 14 }, png[16..24]);

        // The saved file must hold exactly the PNG bytes of the shown texture, and it is deleted
        // afterwards so later runs start clean.
        zoo.SaveScreenShot();
        string file = ScreenShotPath.persistentDataPath + "ZooTest_CameraName.png";
        Assert.Equal(png, File.ReadAllBytes(file));
        File.Delete(file);

        zoo.ShareTexture();
        // Sharing hands over the very texture object on display, not a copy.
        Assert.Same(zoo.TextureShot.mainTexture, UM_ShareUtility.Shared[0].Texture);

        // Closing brings the menu back; 2.1 seconds later the camera is at CameraDefault, which is
        // at the origin, and the AI is on again and moves the lion within 10 seconds.
        zoo.ClosePhoto();
        Assert.True(zoo.MenuPanel.activeSelf);
        EngineHost.Run(2.1f);
        Assert.Equal(Vector3.zero, zoo.CameraMove.position);
        Assert.True(ai.enabled);
        Vector3 before = lion.transform.position;
        EngineHost.Run(10f);
        Assert.NotEqual(before, lion.transform.position);
    }
}
