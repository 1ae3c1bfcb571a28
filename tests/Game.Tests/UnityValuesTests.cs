using UnityEngine;
using Xunit;

/// Game code that rests on the stand-in's maths: Bezier paths turning a transform, and StarUI's
/// scale curve.
public class UnityValuesTests
{
    static BezierCurve MakeCurve(float accCoeff)
    {
        // One segment in the x-z plane from (0,0,0) to (4,0,4) over 2 seconds, bending to the right.
        BezierCurve curve = new GameObject("curve").AddComponent<BezierCurve>();
        curve.AccCoeff = accCoeff;
        curve.points.Add(new BezierPoint(new Vector3(0, 0, -2), new Vector3(0, 0, 0), new Vector3(0, 0, 2), 0f));
        curve.points.Add(new BezierPoint(new Vector3(2, 0, 4), new Vector3(4, 0, 4), new Vector3(6, 0, 4), 2f));
        return curve;
    }

    [Fact]
    public void UpdateBezierPlacesTheObjectOnThePathFacingAlongIt()
    {
        FrameLoop.Reset();
        BezierCurve curve = MakeCurve(0f);
        Transform plane = new GameObject("plane").transform;

        // Halfway in time is t = 0.5: point (1.25, 0, 2.75), tangent along (1, 0, 1).
        Assert.True(BezierManager.UpdateBezier(plane, curve, 1f, new Vector3(0, 1, 0)));
        Assert.True(Vector3.Distance(new Vector3(1.25f, 1f, 2.75f), plane.position) < 1e-4f);
        Assert.True(Vector3.Angle(new Vector3(1, 0, 1), plane.forward) < 0.01f);
        // With AccCoeff 0 the bank target is world up, so the plane stays level.
        Assert.True(Vector3.Angle(Vector3.up, plane.up) < 0.01f);

        // Past the last point's time the path is done and the object sits on the end point.
        Assert.False(BezierManager.UpdateBezier(plane, curve, 3f, Vector3.zero));
        Assert.Equal(new Vector3(4, 0, 4), plane.position);
    }

    [Fact]
    public void UpdateBezierBanksIntoTheTurnAtMostThreeHundredDegreesPerSecond()
    {
        FrameLoop.Reset();
        BezierCurve curve = MakeCurve(1f);
        Transform plane = new GameObject("plane").transform;

        BezierManager.UpdateBezier(plane, curve, 1f, Vector3.zero);

        // The curve pulls toward (1, 0, -1), a 90 degree bank, but one 1/30 s frame allows 10 degrees.
        Assert.InRange(Vector3.Angle(Vector3.up, plane.up), 9.99f, 10.01f);
        Assert.True(Vector3.Dot(plane.up, new Vector3(1, 0, -1)) > 0f);
        Assert.True(Vector3.Angle(new Vector3(1, 0, 1), plane.forward) < 0.01f);
    }

    [Fact]
    public void StarUIScalesAlongItsCurveAndStopsAtTheLastKey()
    {
        FrameLoop.Reset();
        StarUI star = new GameObject("star").AddComponent<StarUI>();
        star.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f));
        star.label = new GameObject("label").AddComponent<UISpriteLabel>();
        star.label.atlas = new GameObject("atlas").AddComponent<UIAtlas>();
        FrameLoop.Step();
        Assert.Equal(Vector3.one, star.transform.localScale);

        star.SetStar(3);
        FrameLoop.Run(8 * FrameLoop.fixedStep);

        // The eighth frame samples 7/30 s into the 0.5 s curve; flat tangents give 3s^2 - 2s^3.
        float s = (7f / 30f) / 0.5f;
        Assert.InRange(star.transform.localScale.x, 3 * s * s - 2 * s * s * s - 1e-4f, 3 * s * s - 2 * s * s * s + 1e-4f);

        FrameLoop.Run(1f);
        Vector3 settled = star.transform.localScale;
        FrameLoop.Run(1f);
        Assert.Equal(settled, star.transform.localScale);
        Assert.InRange(settled.x, 0.95f, 1f);
    }
}
