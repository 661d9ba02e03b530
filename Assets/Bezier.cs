/*
 * Evaluates quadratic and cubic Bezier curves and their first derivatives from raw control points,
 * holding no state; BezierCurve calls these in local space and converts the results to world space
 * itself.
 */
using UnityEngine;

public static class Bezier {

    /// <summary>
    /// t is clamped to 0..1, so values past either end return an end point; at t = 0.5 the weights
    /// are 0.25, 0.5 and 0.25.
    /// </summary>
    public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, float t) {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            oneMinusT * oneMinusT * p0 +
            2f * oneMinusT * t * p1 +
            t * t * p2;
    }

    public static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, float t) {
        return
            2f * (1f - t) * (p1 - p0) +
            2f * t * (p2 - p1);
    }

    /// <summary>
    /// The weights always sum to 1; at t = 0.5 they are 0.125, 0.375, 0.375 and 0.125, which gives
    /// a point between p1 and p2.
    /// </summary>
    public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            oneMinusT * oneMinusT * oneMinusT * p0 +
            3f * oneMinusT * oneMinusT * t * p1 +
            3f * oneMinusT * t * t * p2 +
            t * t * t * p3;
    }

    public static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            3f * oneMinusT * oneMinusT * (p1 - p0) +
            6f * oneMinusT * t * (p2 - p1) +
            3f * t * t * (p3 - p2);
    }
}
