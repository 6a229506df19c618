// Stand-in for the infinite runner kit: a road piece that the generator lays.
using System.Collections.Generic;
using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
    public enum PlatformSlope
    {
        None,
        Up,
        Down
    }

    public class PlatformObject : MonoBehaviour
    {
        // Which ways the road goes on from this piece.
        public bool straight = true;
        public bool leftTurn;
        public bool rightTurn;
        public PlatformSlope slope = PlatformSlope.None;
        // Local points of a curved piece; empty for a straight one.
        public List<Vector3> controlPoints = new List<Vector3>();
        // Filled in Awake: the distance along the curve at the end of each quadratic part, and the whole length.
        [HideInInspector]
        public List<float> curveIndexDistanceMap = new List<float>();
        [HideInInspector]
        public float curveLength;

        void Awake()
        {
            // Part i runs between the midpoints of its control points, except that the first part starts on the
            // first point and the last part ends on the last point.
            curveIndexDistanceMap = new List<float>();
            curveLength = 0f;
            int last = controlPoints.Count - 1;
            for (int i = 0; i + 2 <= last; i++)
            {
                Vector3 start = i == 0 ? controlPoints[0] : (controlPoints[i] + controlPoints[i + 1]) / 2f;
                Vector3 middle = controlPoints[i + 1];
                Vector3 end = i + 2 == last ? controlPoints[last] : (controlPoints[i + 1] + controlPoints[i + 2]) / 2f;
                Vector3 previous = start;
                for (int step = 1; step <= 10; step++)
                {
                    Vector3 point = InfiniteRunnerStarterPackUtility.CalculateBezierPoint(start, middle, end, step / 10f);
                    curveLength += Vector3.Distance(previous, point);
                    previous = point;
                }
                curveIndexDistanceMap.Add(curveLength);
            }
        }

        public Transform GetTransform()
        {
            return transform;
        }
    }
}
