/*
 * Tests the whack game. A mouse press is turned into a raycast; hitting a MoleController that is
 * up speaks its number, adds to ScoreManager.score, spawns the "Hit" particle, shakes the camera
 * and moves the hammer to the mole. The theory runs the same tap with the mole up and with it
 * still down. The second test covers the mole's own up and down cycle and its Hit result.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class NumberWhackTests : EngineTest
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ATapOnAMoleThatIsUpSpeaksItsNumberHammersItAndScores(bool up)
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        CameraController shaker = cam.AddComponent<CameraController>();
        HummerController hammer = Add<AudioSource>("Hammer").gameObject.AddComponent<HummerController>();
        hammer.particle = new GameObject("Hit");
        EngineHost.RegisterPrefab("Hit", hammer.particle);
        hammer.SpeakSet = Add<TextToSpeech>("Speech");
        MoleController mole = Add<BoxCollider>("Mole").gameObject.AddComponent<MoleController>();
        mole.Number = 7;
        mole.transform.position = new Vector3(2, 0, 3);
        // A down time of 0.5 s has the mole up by the end of the 1 s run; 5 s keeps it down.
        mole.downTimeRange = up ? new Vector2(0.5f, 0.5f) : new Vector2(5f, 5f);
        ScoreManager.score = 0;
        EngineHost.Run(1f);

        using Spoken said = new Spoken();
        // A tap on the ground first: no mole, nothing happens.
        StringWriter log = new StringWriter();
        TextWriter err = System.Console.Error;
        // Standard error is captured so the test can check that a tap on a collider with no mole
        // logs no exception.
        System.Console.SetError(log);
        EngineHost.SetRaycastHit(Add<BoxCollider>("Ground"), Vector3.zero);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
        System.Console.SetError(err);
        Assert.DoesNotContain("Exception", log.ToString());
        EngineHost.SetRaycastHit(mole.GetComponent<BoxCollider>(), mole.transform.position);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        // Two frames with the button held let the tap be handled.
        EngineHost.Frame();

        Assert.Equal(up ? "Seven" : "", said.Take());
        // One hit on a mole that is up is worth 10 points.
        Assert.Equal(up ? 10 : 0, ScoreManager.score);
        Assert.Equal(up, GameObject.Find("Hit(Clone)") != null);
        Assert.Equal(up, shaker.transform.position.y != 0f);
        Assert.Equal(up ? new Vector3(2, 0, 3) : Vector3.zero, hammer.transform.position);
    }

    [Fact]
    public void AMoleCanBeHitOnlyWhileUpAndAHitKnocksItDown()
    {
        MoleController mole = Add<MoleController>("Mole");
        mole.downTimeRange = new Vector2(1f, 1f);
        EngineHost.Frame();
        // The mole starts down, and Hit reports false while it is down.
        Assert.False(mole.Hit());

        EngineHost.Run(1.1f);
        Assert.Equal(mole.upY, mole.transform.localPosition.y);
        // The first hit succeeds and drops the mole to downY, so an immediate second hit fails.
        Assert.True(mole.Hit());
        Assert.Equal(mole.downY, mole.transform.localPosition.y);
        Assert.False(mole.Hit());

        // Up again after its down time, and down by itself after upTime.
        EngineHost.Run(2.5f);
        Assert.Equal(mole.upY, mole.transform.localPosition.y);
        // After 1.5 s more, Hit fails again.
        EngineHost.Run(1.5f);
        Assert.False(mole.Hit());
    }
}
