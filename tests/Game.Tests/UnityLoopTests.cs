/*
 * Runs game components through FrameLoop: Step advances one frame, Run advances a span of time,
 * and RunUntil runs until a condition holds or a time limit passes and returns whether it held.
 * Each test resets the loop first, builds its objects and checks their state between runs. Track
 * wraps a coroutine so the test learns when it has finished.
 */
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
        // One Step runs the new components once before the count-up starts.
        UnityEngine.FrameLoop.Step();

        anim.SetNumber(300);
        // With a 0.5 s delay, nothing has moved 0.4 s in.
        UnityEngine.FrameLoop.Run(0.4f);
        Assert.Equal(0f, anim.currentValue);

        UnityEngine.FrameLoop.Run(0.6f);
        // At 1.0 s in total the count has run 0.5 s of its 1 s duration. Half of 300 is 150, and
        // the 100 to 200 range leaves room for frame steps.
        Assert.InRange(anim.currentValue, 100f, 200f);

        // By 2.0 s the count is past its end, so it holds 300 and the label shows it.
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
        // Restarted halfway toward 1000; two seconds later the value is 50, so the first count no
        // longer drives it.
        anim.SetNumber(50);
        UnityEngine.FrameLoop.Run(2f);

        Assert.Equal(50f, anim.currentValue);
    }

    [Fact]
    public void BezierWaveCarriesThePlaneAlongItsCurveFrameByFrame()
    {
        UnityEngine.FrameLoop.Reset();
        // a straight one-second curve along z, its control points at the thirds; the wave finds it by path
        UnityEngine.GameObject plane = UnityEngine.FrameLoop.AddSceneObject(@"{""name"":""Plane"",
            ""components"":[{""type"":""PlayerPlaneNextWaveBezier"",""curve"":""Curve""}],
            ""children"":[{""name"":""Curve"",""components"":[{""type"":""BezierCurve"",""points"":[
                {""left"":{""x"":0,""y"":0,""z"":0},""point"":{""x"":0,""y"":0,""z"":0},""right"":{""x"":0,""y"":0,""z"":3.3333333},""time"":0},
                {""left"":{""x"":0,""y"":0,""z"":6.6666667},""point"":{""x"":0,""y"":0,""z"":10},""right"":{""x"":0,""y"":0,""z"":10},""time"":1}]}]}]}");
        PlayerPlaneNextWaveBezier wave = plane.GetComponent<PlayerPlaneNextWaveBezier>();
        // The x offset of 1 is kept while z follows the curve.
        wave.SetPosition(new UnityEngine.Vector3(1f, 0f, 0f));
        wave.timeClamp(0f, 100f);
        // The total time equals the last point's time, 1.
        Assert.Equal(1f, wave.TotalTime());

        bool done = false;
        wave.StartCoroutine(Track(wave.NextWave(), () => done = true));
        UnityEngine.FrameLoop.Run(0.5f);
        // one step at StartCoroutine, then one a frame: 16 steps of 1/30 s
        Assert.Equal(1f, plane.transform.position.x, 3);
        // 16/30 of the way along the 10-unit curve is about 5.33.
        Assert.Equal(16f / 30f * 10f, plane.transform.position.z, 2);
        Assert.False(done);

        // RunUntil returns true only if the wave ends within one more second, after which the
        // plane sits at the curve's end, z 10.
        Assert.True(UnityEngine.FrameLoop.RunUntil(() => done, 1f));
        Assert.Equal(10f, plane.transform.position.z, 3);
    }

    [Fact]
    public void ShieldWallCountsEachBulletThatEntersItAndLetsItPassThrough()
    {
        UnityEngine.FrameLoop.Reset();
        UnityEngine.GameObject wall = new UnityEngine.GameObject("Wall");
        // The wall's trigger box spans x -1 to 1 and z -1.1 to -0.9 around its centre at z -1, so
        // the shot at z -3 starts outside it.
        wall.transform.position = new UnityEngine.Vector3(0f, 0f, -1f);
        UnityEngine.BoxCollider wallBox = wall.AddComponent<UnityEngine.BoxCollider>();
        wallBox.size = new UnityEngine.Vector3(2f, 1f, 0.2f);
        wallBox.isTrigger = true;
        EnemyShieldWall shield = wall.AddComponent<EnemyShieldWall>();

        UnityEngine.GameObject shot = new UnityEngine.GameObject("Shot");
        shot.tag = TagHelper.BulletTag;
        shot.transform.position = new UnityEngine.Vector3(0.3f, 0f, -3f);
        shot.AddComponent<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
        Bullet bullet = shot.AddComponent<Bullet>();
        // Each entry into the wall takes one pass-through, so a count of 2 covers both hits below.
        bullet.passThroughNum = 2;
        UnityEngine.FrameLoop.Step();
        Assert.Equal(0, shield.shieldCount);

        // entering counts once, staying inside counts no more
        shot.transform.position = new UnityEngine.Vector3(0.3f, 0f, -1f);
        // 0.1 s is three 1/30 s frames inside the box, which still count as a single entry.
        UnityEngine.FrameLoop.Run(0.1f);
        Assert.Equal(1, shield.shieldCount);
        Assert.Equal(1, bullet.passThroughNum);

        // out and in again is a second hit
        shot.transform.position = new UnityEngine.Vector3(0.3f, 0f, -3f);
        UnityEngine.FrameLoop.Step();
        // A different point inside the box, x -0.5 and z -1.05, enters again after one frame
        // outside.
        shot.transform.position = new UnityEngine.Vector3(-0.5f, 0f, -1.05f);
        UnityEngine.FrameLoop.Step();
        Assert.Equal(2, shield.shieldCount);
        Assert.Equal(0, bullet.passThroughNum);
        // The frame loop recorded no errors during these frames.
        Assert.Empty(UnityEngine.FrameLoop.errors);
    }

    /// <summary>
    /// Yielding the routine runs it as a nested coroutine, so onEnd runs only after it has
    /// finished.
    /// </summary>
    private static IEnumerator Track(IEnumerator routine, System.Action onEnd)
    {
        yield return routine;
        onEnd();
    }
}
