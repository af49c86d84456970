/*
 * Checks two small behaviours. CameraController.Shake moves the camera up and down and then
 * returns it to its starting position. PanelMoveControl clamps a panel's local y to a fixed range
 * in the frame after it starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallPiecesTests : EngineTest
{
    [Fact]
    public void CameraShakeMovesUpAndDownThenSettlesAtTheStart()
    {
        CameraController shaker = Add<CameraController>("Main Camera");
        shaker.transform.position = new Vector3(1, 2, -10);
        EngineHost.Frame();

        shaker.Shake();
        // The tracking starts at the camera's resting y, so it only grows if the shake lifts the
        // camera.
        float highest = 2f;
        for (int i = 0; i < 10; i++)
        {
            EngineHost.Frame();
            highest = System.Math.Max(highest, shaker.transform.position.y);
        }

        // The shake is expected to rise more than 0.3 above the start, keep x fixed and settle
        // within 0.01 of y 2.
        Assert.True(highest > 2.3f);
        Assert.Equal(1f, shaker.transform.position.x);
        Assert.True(Mathf.Abs(shaker.transform.position.y - 2f) < 0.01f);
    }

    [Theory]
    [InlineData(500f, 290f)]
    [InlineData(-600f, -421f)]
    [InlineData(100f, 100f)]
    public void PanelMoveControlKeepsThePanelWithinItsLimits(float y, float expected)
    {
        GameObject panel = new GameObject("Panel");
        panel.AddComponent<ScrollRect>();
        panel.AddComponent<PanelMoveControl>();
        panel.transform.localPosition = new Vector3(5, y, 0);

        EngineHost.Frame();

        Assert.Equal(new Vector3(5, expected, 0), panel.transform.localPosition);
    }
}
