/*
 * Replaces the times of a spline's non-control points, in order, with timeList entries, leaving
 * control points' times as they are; an empty timeList leaves the spline untouched.
 */
using Howin;
using UnityEngine;

public class FishSplineTimeControl : MonoBehaviour
{
    public float[] timeList;

    public void InitSpline(HowinSpline spline)
    {
        if (timeList.Length == 0)
            return;

        var voList = spline.logic.pointList;

        int ind = 0;
        float[] list = new float[voList.Count];
        for (int i = 0; i < voList.Count; i++)
        {
            if (!voList[i].isControl)
            {
                // timeList needs one entry per non-control point.
                voList[i].time = timeList[ind];
                ind++;
            }

            list[i] = voList[i].time;
        }
    }
}
