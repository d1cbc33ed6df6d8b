// Stand-in for iTween's GetSmoothPoints: a Catmull-Rom curve through the points, with the given
// number of steps between each two of them.
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    public static List<Vector3> GetSmoothPoints(Vector3[] points, int steps)
    {
        List<Vector3> smooth = new List<Vector3>();
        for (int i = 0; i < points.Length - 1; i++)
        {
            Vector3 p0 = points[i == 0 ? 0 : i - 1], p1 = points[i], p2 = points[i + 1];
            Vector3 p3 = points[i + 2 < points.Length ? i + 2 : i + 1];
            for (int s = 0; s < steps; s++)
            {
                float t = s / (float)steps, t2 = t * t, t3 = t2 * t;
                smooth.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3));
            }
        }
        smooth.Add(points[points.Length - 1]);
        return smooth;
    }
}
