using UnityEngine;
using Xunit;

public class NumberWhackTests : EngineTest
{
    [Fact]
    public void AMoleCanBeHitOnlyWhileUpAndAHitKnocksItDown()
    {
        MoleController mole = Add<MoleController>("Mole");
        mole.downTimeRange = new Vector2(1f, 1f);
        EngineHost.Frame();
        Assert.False(mole.Hit());

        EngineHost.Run(1.1f);
        Assert.Equal(mole.upY, mole.transform.localPosition.y);
        Assert.True(mole.Hit());
        Assert.Equal(mole.downY, mole.transform.localPosition.y);
        Assert.False(mole.Hit());

        // Up again after its down time, and down by itself after upTime.
        EngineHost.Run(2.5f);
        Assert.Equal(mole.upY, mole.transform.localPosition.y);
        EngineHost.Run(1.5f);
        Assert.False(mole.Hit());
    }
}
