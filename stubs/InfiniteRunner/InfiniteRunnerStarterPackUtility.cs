// Stand-in for the infinite runner kit: curve helper.
using UnityEngine;

namespace InfiniteRunner
{
    public static class InfiniteRunnerStarterPackUtility
    {
        // Point at t (0..1) on the quadratic Bezier curve from p0 to p2 pulled towards p1.
        public static Vector3 CalculateBezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            float u = 1f - t;
            return p0 * (u * u) + p1 * (2f * u * t) + p2 * (t * t);
        }
    }
}
