using UnityEngine;

namespace Beans
{
    public static class MathFunctions
    {
        // 1 or -1 at random
        public static int RandomSign()
        {
            return Random.Range(0, 2) == 0 ? -1 : 1;
        }

        /// <summary>
        /// Points of the quadratic Bezier curve, evenly spaced in its parameter: the first is start,
        /// the last is end.
        /// </summary>
        public static Vector3[] BezierToWaypoints(Vector2 start, Vector2 control, Vector2 end, uint amount)
        {
            var waypoints = new Vector3[amount];
            for (int i = 0; i < amount; i++)
            {
                float t = amount > 1 ? (float)i / (amount - 1) : 0;
                waypoints[i] = (1 - t) * (1 - t) * start + 2 * (1 - t) * t * control + t * t * end;
            }
            return waypoints;
        }
    }
}
