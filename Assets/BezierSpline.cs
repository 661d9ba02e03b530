/*
 * A path of cubic Bezier curves joined end to end, held as local-space control points: points 0-3
 * are the first curve, 3-6 the second, and so on. t from 0 to 1 runs over the whole path, each
 * curve taking an equal share; results are in world space through this object's transform.
 */
using UnityEngine;

public class BezierSpline : MonoBehaviour
{
    /// <summary>
    /// One straight curve until the scene sets the points.
    /// </summary>
    [SerializeField]
    private Vector3[] _points =
    {
        new Vector3(1f, 0f, 0f),
        new Vector3(2f, 0f, 0f),
        new Vector3(3f, 0f, 0f),
        new Vector3(4f, 0f, 0f)
    };

    [SerializeField]
    private bool _loop;

    public bool Loop
    {
        get { return _loop; }
    }

    public Vector3 GetPoint(float t)
    {
        var i = GetCurveStart(ref t);
        var point = Bezier.GetPoint(_points[i], _points[i + 1], _points[i + 2], _points[i + 3], t);
        return transform.TransformPoint(point);
    }

    private Vector3 GetVelocity(float t)
    {
        var i = GetCurveStart(ref t);
        var derivative = Bezier.GetFirstDerivative(_points[i], _points[i + 1], _points[i + 2], _points[i + 3], t);
        // Subtracting the position leaves only the rotation and scale of the transform, as for a
        // direction.
        return transform.TransformPoint(derivative) - transform.position;
    }

    public Vector3 GetDirection(float t)
    {
        return GetVelocity(t).normalized;
    }

    /// <summary>
    /// Turns t over the whole path into t inside one curve and returns the index of that curve's
    /// first point; t at or past 1 is the end of the last curve.
    /// </summary>
    private int GetCurveStart(ref float t)
    {
        if (t >= 1f)
        {
            t = 1f;
            return _points.Length - 4;
        }

        var curveCount = (_points.Length - 1) / 3;
        t = Mathf.Clamp01(t) * curveCount;
        var curve = (int)t;
        t -= curve;
        return curve * 3;
    }
}
