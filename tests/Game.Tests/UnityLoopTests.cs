using System.Collections;
using Xunit;

/// <summary>Game scripts run through the Unity stand-in's frame loop.</summary>
public class UnityLoopTests
{
    [Fact]
    public void CountUpWaitsItsDelayThenReachesTheTargetOverTheDuration()
    {
        UnityEngine.FrameLoop.Reset();
        UnityEngine.GameObject go = new UnityEngine.GameObject("Score", typeof(UILabel), typeof(UIIncreaseNumAnim));
        UIIncreaseNumAnim anim = go.GetComponent<UIIncreaseNumAnim>();
        anim.delay = 0.5f;
        anim.duration = 1f;
        UnityEngine.FrameLoop.Step();

        anim.SetNumber(300);
        UnityEngine.FrameLoop.Run(0.4f);
        Assert.Equal(0f, anim.currentValue);

        UnityEngine.FrameLoop.Run(0.6f);
        Assert.InRange(anim.currentValue, 100f, 200f);

        UnityEngine.FrameLoop.Run(1f);
        Assert.Equal(300f, anim.currentValue);
        Assert.Equal("300", go.GetComponent<UILabel>().text);
    }

    [Fact]
    public void CountUpStartedAgainReplacesTheRunningOne()
    {
        UnityEngine.FrameLoop.Reset();
        UnityEngine.GameObject go = new UnityEngine.GameObject("Score", typeof(UILabel), typeof(UIIncreaseNumAnim));
        UIIncreaseNumAnim anim = go.GetComponent<UIIncreaseNumAnim>();
        anim.duration = 1f;
        UnityEngine.FrameLoop.Step();

        anim.SetNumber(1000);
        UnityEngine.FrameLoop.Run(0.5f);
        anim.SetNumber(50);
        UnityEngine.FrameLoop.Run(2f);

        Assert.Equal(50f, anim.currentValue);
    }

    [Fact]
    public void NextWaveMovesThePlaneBackAndReturnsItOnItsTimeline()
    {
        UnityEngine.FrameLoop.Reset();
        UnityEngine.GameObject plane = new UnityEngine.GameObject("Plane");
        PlayerPlaneNextWaveBasic wave = plane.AddComponent<PlayerPlaneNextWaveBasic>();
        wave.distance = 3f;
        wave.delay = 0.5f;
        wave.accTime = 0.5f;
        wave.waitTime = 1f;
        wave.decTime = 0.5f;
        wave.SetPosition(new UnityEngine.Vector3(0f, 0f, 1f));
        wave.timeClamp(0f, 100f);

        bool done = false;
        wave.StartCoroutine(Track(wave.NextWave(), () => done = true));
        UnityEngine.FrameLoop.Run(0.4f);
        Assert.Equal(0f, plane.transform.localPosition.z);

        UnityEngine.FrameLoop.Run(1.3f);
        Assert.Equal(-2f, plane.transform.localPosition.z, 3);
        Assert.False(done);

        Assert.True(UnityEngine.FrameLoop.RunUntil(() => done, 2f));
        Assert.Equal(1f, plane.transform.localPosition.z, 3);
    }

    private static IEnumerator Track(IEnumerator routine, System.Action onEnd)
    {
        yield return routine;
        onEnd();
    }
}
