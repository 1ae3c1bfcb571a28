/*
 * Moves a Unity Transform along a piecewise cubic Bézier curve driven by a time value, turning its
 * forward axis onto the curve's tangent and banking its up axis toward the curve's acceleration.
 * UpdateBezier is the per-call entry: it finds the segment for the time, asks CheckEvent which
 * rotations are locked, evaluates position and derivatives with the Bézier helpers, and finally
 * lets ApplyEvent add event rolls. CombineCurve merges two curves by splitting each one's segments
 * with DevidePoint at the other's key times and summing the pieces. TimeApproximate estimates
 * traversal time from per-point speeds. All members are static and share no state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BezierManager : MonoBehaviour
{
    /// <summary>
    /// Resets the three flags, then raises them for every event whose window contains the time;
    /// RollRoatate locks only wing (banking) rotation, LockRotate locks both head and wing.
    /// </summary>
    static void CheckEvent(BezierCurve curve, float time,
                           ref bool lockPosition, ref bool lockRotationHead, ref bool lockRotationWing)
    {
        // 位置を固定しなければならないイベントのチェック
        lockPosition = false;
        lockRotationHead = false;
        lockRotationWing = false;
        for (int i = 0; i < curve.events.Count; ++i)
        {
            CurveEvent e = curve.events[i];
            switch (e.type)
            {
                case CurveEvent.CurveEventType.RollRoatate:
                    // Windows are half-open, so an event is active at its startTime but no longer
                    // at its endTime.
                    if (e.startTime <= time && time < e.endTime)
                    {
                        lockRotationWing = true;
                    }
                    break;
                case CurveEvent.CurveEventType.LockRotate:
                    if (e.startTime <= time && time < e.endTime)
                    {
                        lockRotationHead = true;
                        lockRotationWing = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Adds the roll of each active RollRoatate event, scaled by Time.deltaTime, so the roll builds
    /// up over successive calls instead of being set absolutely.
    /// </summary>
    static void ApplyEvent(BezierCurve curve, Transform obj, float time)
    {
        for (int i = 0; i < curve.events.Count; ++i)
        {
            CurveEvent e = curve.events[i];
            switch (e.type)
            {
                case CurveEvent.CurveEventType.RollRoatate:
                    if (e.startTime <= time && time < e.endTime)
                    {
                        float rollRad = e.rollAngleVelocityRadian * Time.deltaTime;
                        // The axis is the object's current forward and the rotation is
                        // premultiplied, so the roll happens in world space about the direction of
                        // travel.
                        obj.rotation = Quaternion.AngleAxis(rollRad, obj.forward) * obj.rotation;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 直線のベジェ曲線
    /// </summary>
    /// <param name="start">開始点</param>
    /// <param name="end">終了点</param>
    /// <param name="t">補完係数</param>
    /// <returns></returns>
    public static Vector3 CalculateLinearBezier(Vector3 start, Vector3 end, float t)
    {
        return (1 - t) * start + t * end;
    }

    /// <summary>
    /// 2次ベジェ曲線
    /// </summary>
    /// <param name="start">開始点</param>
    /// <param name="p1">制御点１</param>
    /// <param name="end">終了点</param>
    /// <param name="t">補完係数</param>
    /// <returns></returns>
    public static Vector3 CalculateQuadraticBezier(Vector3 start, Vector3 p1, Vector3 end, float t)
    {
        return (1 - t) * (1 - t) * start + 2 * (1 - t) * t * p1 + t * t * end;
    }

    /// <summary>
    /// ３次ベジエ曲線
    /// </summary>
    /// <param name="start">開始点</param>
    /// <param name="p1">制御点１</param>
    /// <param name="p2">制御点２</param>
    /// <param name="end">終了点</param>
    /// <param name="t">補完係数</param>
    /// <returns></returns>
    public static Vector3 CalculateBezier(Vector3 start, Vector3 p1, Vector3 p2, Vector3 end, float t)
    {
        // Bernstein weights of the four control points; they sum to 1, so t = 0 returns start and
        // t = 1 returns end.
        return (1 - t) * (1 - t) * (1 - t) * start + 3 * (1 - t) * (1 - t) * t * p1 + 3 * (1 - t) * t * t * p2 + t * t * t * end;
    }

    /// <summary>
    /// ３次ベジエ曲線の微分
    /// </summary>
    /// <param name="start">開始点</param>
    /// <param name="p1">制御点１</param>
    /// <param name="p2">制御点２</param>
    /// <param name="end">終了点</param>
    /// <param name="t">補完係数</param>
    /// <returns></returns>
    public static Vector3 DifferentiateBezier(Vector3 start, Vector3 p1, Vector3 p2, Vector3 end, float t)
    {
        // Derivative with respect to the segment parameter t, not to time; UpdateBezier uses it
        // only for direction, and for the banking projection after normalizing.
        return 3 * (1 - t) * (1 - t) * -1 * start + 3 * (1 - t) * (1 - 3 * t) * p1 + 3 * t * (2 - 3 * t) * p2 + 3 * t * t * end;
    }

    /// <summary>
    /// ３次ベジエ曲線の2階微分
    /// </summary>
    /// <param name="start">開始点</param>
    /// <param name="p1">制御点１</param>
    /// <param name="p2">制御点２</param>
    /// <param name="end">終了点</param>
    /// <param name="t">補完係数</param>
    /// <returns></returns>
    public static Vector3 SecondDifferentiateBezier(Vector3 start, Vector3 p1, Vector3 p2, Vector3 end, float t)
    {
        // Second derivative with respect to t; it is linear in t, so it changes steadily along a
        // segment.
        return 6 * (1 - t) * start + 6 * (3 * t - 2) * p1 + 6 * (1 - 3 * t) * p2 + 6 * t * end;
    }

    /// <summary>
    /// ベジエ曲線に沿って移動
    /// </summary>
    /// <param name="obj">動かすオブジェクト</param>
    /// <param name="curve">ベジエ曲線</param>
    /// <param name="time">現在の時刻</param>
    /// <returns></returns>
    public static bool UpdateBezier(Transform obj, BezierCurve curve, float time, Vector3 offset)
    {
        // The loop stops at the first index whose next point lies later than the time, e.g. point
        // times 0, 2, 5 and time 3 give index 1 (segment 2→5); a time before the first point gives
        // index 0 and a negative ratio.
        int index;

        // 現在位置の計算
        for (index = 0; index < curve.points.Count - 1; ++index)
        {
            if (time < curve.points[index + 1].time)
            {
                break;
            }
        }
        // At or past the last point's time the object snaps to the final point and false signals
        // that the curve is finished.
        if (index >= curve.points.Count - 1)
        {
            obj.position = curve.points[curve.points.Count - 1].point + offset;
            return false;
        }

        // 固定チェック
        bool lockPosition = false;
        bool lockRotationHead = false;
        bool lockRotationWing = false;
        CheckEvent(curve, time, ref lockPosition, ref lockRotationHead, ref lockRotationWing);

        BezierPoint point0 = curve.points[index];
        BezierPoint point1 = curve.points[index + 1];
        // 現時刻の比率を取得
        float timeRatio = (time - point0.time) / (point1.time - point0.time);
        // 位置を更新
        if (!lockPosition)
        {
            // The ratio maps the time into 0..1 within the segment, e.g. times 2 and 5 with time 3
            // give 1/3; the segment uses point0's right handle and point1's left handle as inner
            // control points.
            obj.position = CalculateBezier(point0.point, point0.right, point1.left, point1.point, timeRatio) + offset;
        }

        //--  姿勢の計算
        // 速度ベクトル
        Vector3 velocity = DifferentiateBezier(point0.point, point0.right, point1.left, point1.point, timeRatio);
        // A zero tangent has no direction, so the current forward is kept as the travel direction.
        Vector3 velocityDirect = (velocity == Vector3.zero) ? obj.forward : velocity.normalized;
        // 導関数から方向を算出し、前方ベクトルを速度ベクトルに合わせる
        Quaternion rotationHead = Quaternion.FromToRotation(obj.forward, velocity.normalized);
        if (!lockRotationHead)
        {
            // Premultiplying applies the world-space from-forward-to-tangent rotation on top of
            // the current orientation.
            obj.rotation = rotationHead * obj.rotation;
        }

        // 2階微分から方針(加速方向)を算出し、その方向に角度を制限する
        Vector3 accel = SecondDifferentiateBezier(point0.point, point0.right, point1.left, point1.point, timeRatio);

        float accCoeff = curve.AccCoeff;

        // AccCoeff blends the curve acceleration with world up: 1 banks purely toward the
        // acceleration, 0 keeps up aimed at world up.
        Vector3 accel2 = accel / (point1.time - point0.time) * accCoeff + Vector3.up * (1 - accCoeff);
        // Only the part perpendicular to travel matters for banking, so the component along the
        // direction is removed.
        Vector3 accelVp = accel2 - Vector3.Project(accel2, velocityDirect);
        float angleV = Vector3.Angle(obj.up, accelVp);
        float limit = 300.0f; // degree per sec
        // Vector3.Angle is unsigned; the clamp caps banking at 300 degrees per second, e.g. 5
        // degrees per call at 60 frames per second.
        angleV = Mathf.Clamp(angleV, 0, limit * Time.deltaTime);
        // The cross product's side relative to forward gives the turn its sign, so the roll goes
        // toward accelVp rather than always one way.
        if (Vector3.Dot(Vector3.Cross(obj.up, accelVp), obj.forward) < 0.0f)
            angleV = -angleV;
        Quaternion rotationWing = Quaternion.AngleAxis(angleV, velocityDirect);
        // Skipping banking while a roll or lock event is active keeps it from pulling against the
        // roll that ApplyEvent adds next.
        if (!lockRotationWing)
        {
            obj.rotation = rotationWing * obj.rotation;
        }

        // カーブイベント内容に応じて姿勢を再計算
        ApplyEvent(curve, obj, time);

        return true;
    }

    /// <summary>
    /// The result keeps the key times of both curves, and at each one its position and handles are
    /// the sums of both curves' values there, so the result traces curve1 plus curve2. Before a
    /// curve's first point it contributes that first point; after its last point, that last point.
    /// </summary>
    public static void CombineCurve(BezierCurve curve1, BezierCurve curve2, ref BezierCurve result)
    {
        result.AccCoeff = (curve1.AccCoeff + curve2.AccCoeff) / 2;

        // イベントを時間順にアペンド
        result.events = new List<CurveEvent>();
        result.points = new List<BezierPoint>();
        int ev1 = 0, ev2 = 0;
        // A standard two-way merge by startTime; on equal start times curve2's event goes first.
        // The inputs are assumed already sorted.
        while (ev1 < curve1.events.Count || ev2 < curve2.events.Count)
        {
            if (ev1 >= curve1.events.Count)
            {
                result.events.Add(curve2.events[ev2]);
                ev2++;
            }
            else if (ev2 >= curve2.events.Count)
            {
                result.events.Add(curve1.events[ev1]);
                ev1++;
            }
            else
            {
                if (curve1.events[ev1].startTime < curve2.events[ev2].startTime)
                {
                    result.events.Add(curve1.events[ev1]);
                    ev1++;
                }
                else
                {
                    result.events.Add(curve2.events[ev2]);
                    ev2++;
                }
            }
        }

        // 新しいカーブを作る
        BezierPoint cur1 = curve1.points.Count > 0 ? new BezierPoint(curve1.points[0].point, curve1.points[0].point, curve1.points[0].point, float.MinValue)
                                                    : new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MinValue);
        // cur is a degenerate point at float.MinValue and nxt is the first point with its left
        // handle collapsed, so before a curve starts its segment evaluates to the first point; an
        // empty curve gets nxt at float.MaxValue so it is never chosen as the next key.
        BezierPoint nxt1 = curve1.points.Count > 0 ? new BezierPoint(curve1.points[0].point, curve1.points[0].point, curve1.points[0].right, curve1.points[0].time)
                                                    : new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MaxValue);
        BezierPoint cur2 = curve2.points.Count > 0 ? new BezierPoint(curve2.points[0].point, curve2.points[0].point, curve2.points[0].point, float.MinValue)
                                                    : new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MinValue);
        BezierPoint nxt2 = curve2.points.Count > 0 ? new BezierPoint(curve2.points[0].point, curve2.points[0].point, curve2.points[0].right, curve2.points[0].time)
                                                    : new BezierPoint(Vector3.zero, Vector3.zero, Vector3.zero, float.MaxValue);

        int p1 = 0, p2 = 0;
        float sliceRatio;
        // Each pass emits one result point at whichever curve's next key time comes first,
        // splitting the other curve's current segment at that time.
        while (p1 < curve1.points.Count || p2 < curve2.points.Count)
        {
            int slicePoint;
            if (p1 >= curve1.points.Count)
            {
                slicePoint = 2;
                sliceRatio = 0.0f;
            }
            else if (p2 >= curve2.points.Count)
            {
                slicePoint = 1;
                sliceRatio = 0.0f;
            }
            else
            {
                // On equal times curve1's key is emitted first; the following pass then splits
                // curve1's new segment at ratio 0.
                if (nxt1.time > nxt2.time)
                {
                    slicePoint = 2;
                    if (p1 == 0)
                    {
                        // Before curve1 has started, a ratio of 1 evaluates its placeholder
                        // segment at its first point.
                        sliceRatio = 1.0f;
                    }
                    else
                    {
                        // The ratio is where curve2's key falls inside curve1's current segment,
                        // e.g. segment times 0 and 2 with the key at 0.5 give 0.25.
                        sliceRatio = (nxt2.time - cur1.time) / (nxt1.time - cur1.time);
                    }
                }
                else
                {
                    slicePoint = 1;
                    if (p2 == 0)
                    {
                        sliceRatio = 1.0f;
                    }
                    else
                    {
                        sliceRatio = (nxt1.time - cur2.time) / (nxt2.time - cur2.time);
                    }
                }
            }

            if (slicePoint == 1)
            {
                Vector3 cOut, cIn, Pt, LeftIn, RightOut;
                // Splitting curve2's segment gives its remaining segment a shortened left handle
                // on nxt2 and the split point with left handle, point and right handle taken from
                // the third, first and fourth outputs.
                DevidePoint(cur2.point, cur2.right, nxt2.left, nxt2.point, sliceRatio, out cOut, out cIn, out Pt, out LeftIn, out RightOut);
                nxt2.left = RightOut;
                if (result.points.Count > 0)
                {
                    // The previously emitted point's right handle becomes the sum of both curves'
                    // outgoing handles for the segment that now ends here.
                    result.points[result.points.Count - 1].right = cur1.right + cIn;
                }

                cur2 = new BezierPoint(Pt, cOut, LeftIn, nxt1.time);

                // The emitted point sums curve1's key point with curve2's split point at the same
                // time.
                result.points.Add(new BezierPoint(nxt1.left + cur2.left, nxt1.point + cur2.point, nxt1.right + cur2.right, nxt1.time));

                p1++;
                cur1 = nxt1;
                if (p1 < curve1.points.Count)
                {
                    // Cloning lets later handle edits on nxt1 leave curve1's own points untouched.
                    nxt1 = curve1.points[p1].Clone() as BezierPoint;
                }
                else
                {
                    // Once curve1 is exhausted, its segment collapses to its last point until
                    // float.MaxValue, so it adds a constant to the remaining keys.
                    nxt1 = new BezierPoint(cur1.point, cur1.point, cur1.point, float.MaxValue);
                    cur1.right = cur1.point;
                }
            }
            else if (slicePoint == 2)
            {
                Vector3 cOut, cIn, Pt, LeftIn, RightOut;
                DevidePoint(cur1.point, cur1.right, nxt1.left, nxt1.point, sliceRatio, out cOut, out cIn, out Pt, out RightOut, out LeftIn);
                nxt1.left = LeftIn;
                if (result.points.Count > 0)
                {
                    result.points[result.points.Count - 1].right = cur2.right + cIn;
                }

                cur1 = new BezierPoint(Pt, cOut, RightOut, nxt2.time);

                result.points.Add(new BezierPoint(nxt2.left + cur1.left, nxt2.point + cur1.point, nxt2.right + cur1.right, nxt2.time));

                p2++;
                cur2 = nxt2;
                if (p2 < curve2.points.Count)
                {
                    nxt2 = curve2.points[p2].Clone() as BezierPoint;
                }
                else
                {
                    nxt2 = new BezierPoint(cur2.point, cur2.point, cur2.point, float.MaxValue);
                    cur2.right = cur2.point;
                }
            }
        }
    }

    /// <summary>
    /// De Casteljau split at a: the outputs are the point on the curve, the new right handle of p0,
    /// the split point's left and right handles, and the new left handle of p3.
    /// </summary>
    public static void DevidePoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float a, out Vector3 pa, out Vector3 pa1, out Vector3 pa2, out Vector3 pa3, out Vector3 pa4)
    {
        pa = CalculateBezier(p0, p1, p2, p3, a);
        pa1 = CalculateLinearBezier(p0, p1, a);
        pa2 = CalculateQuadraticBezier(p0, p1, p2, a);
        pa3 = CalculateQuadraticBezier(p1, p2, p3, a);
        pa4 = CalculateLinearBezier(p2, p3, a);
    }

    /// <summary>
    /// Splits at a1 and a2 with a1 below a2 and a2 nonzero, returning the handles and points that
    /// bound the middle piece between them.
    /// </summary>
    public static void DevidePoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float a1, float a2,
                                    out Vector3 pa1_left, out Vector3 pa1, out Vector3 pa1_right, out Vector3 pa2_left, out Vector3 pa2, out Vector3 pa2_right)
    {
        pa1 = CalculateBezier(p0, p1, p2, p3, a1);
        pa2 = CalculateBezier(p0, p1, p2, p3, a2);

        pa1_left = CalculateQuadraticBezier(p0, p1, p2, a1);
        pa2_right = CalculateQuadraticBezier(p1, p2, p3, a2);

        // The piece 0..a2 has control points p0, linear(p0, p1, a2), quadratic(p0, p1, p2, a2) and
        // pa2; splitting it at a1/a2 (e.g. 0.25/0.5 = 0.5) gives the handles around pa1 and pa2
        // for the middle piece.
        pa1_right = CalculateQuadraticBezier(CalculateLinearBezier(p0, p1, a2), CalculateQuadraticBezier(p0, p1, p2, a2), pa2, a1 / a2);
        pa2_left = CalculateLinearBezier(CalculateQuadraticBezier(p0, p1, p2, a2), pa2, a1 / a2);
    }

    /// <summary>
    /// Sums travel time over all segments by cutting each into 10 equal parameter steps and
    /// dividing each chord length by an interpolated speed; fewer than two points give 0.
    /// </summary>
    public static float TimeApproximate(Bezier2Curve curve)
    {
        int m = 10;

        float time = 0.0f;
        for (int i = 1; i < curve.points.Count; i++)
        {
            Vector3 p0 = curve.points[i - 1].point;
            Vector3 p1 = curve.points[i - 1].right;
            Vector3 p2 = curve.points[i].left;
            Vector3 p3 = curve.points[i].point;

            float v1 = curve.points[i - 1].velocity;
            float v2 = curve.points[i].velocity;

            Vector3 curPos = CalculateBezier(p0, p1, p2, p3, 0.0f);
            Vector3 nxtPos = Vector3.zero;
            for (int j = 1; j <= m; j++)
            {
                float t = (float)j / m;
                // Speed is interpolated linearly between the two end speeds at the middle of each
                // step, e.g. v1 = 2, v2 = 4, j = 1 give (2·9.5 + 4·0.5)/10 = 2.1.
                float v = (v1 * (m - (j - 0.5f)) + v2 * (j - 0.5f)) / m;

                nxtPos = CalculateBezier(p0, p1, p2, p3, t);
                // Chords are shorter than the arc, so with ten steps the sum tends to
                // underestimate on strongly curved segments.
                float singleTime = (nxtPos - curPos).magnitude / v;

                time += singleTime;

                curPos = nxtPos;
            }
        }

        return time;
    }
}
