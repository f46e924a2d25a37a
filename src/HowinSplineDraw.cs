/*
 * Draws editor gizmos for whatever HowinSplineLogic is assigned, whether a HowinSpline's own path
 * or a fish's randomised copy. It draws the sampled curve, optional axes along it, control handles
 * and key points, but only in the Windows editor and when the logic has at least four points.
 */
using Howin;
using UnityEngine;

/// <summary>
/// 路径绘制
/// </summary>
public class HowinSplineDraw : MonoBehaviour
{
    private const float TIME_GAP = 0.02f;

    /// <summary>
    /// 绘制方向
    /// </summary>
    [HowinInspectorLabel("绘制方向")]
    public bool isDrawDirection = false;

    /// <summary>
    /// 绘制路径
    /// </summary>
    [HowinInspectorLabel("绘制路径")]
    public bool isDrawLine = true;
    
    /// <summary>
    /// 绘制源点
    /// </summary>
    [HowinInspectorLabel("绘制源点")]
    public bool isDrawTrans = false;

    /// <summary>
    /// 绘制控制点
    /// </summary>
    [HowinInspectorLabel("绘制控制点")]
    public bool isDrawControl = false;

    /// <summary>
    /// 绘制场景位置
    /// </summary>
    [HowinInspectorLabel("绘制场景位置")]
    public bool isDrawScenePos = false;

    /// <summary>
    /// 绘制场景旋转
    /// </summary>
    [HowinInspectorLabel("绘制场景旋转")]
    public bool isDrawSceneRot = false;

    public HowinSplineLogic logic;


    void OnDrawGizmos()
    {
        if (logic == null)
            return;

        // Direction axes alone do not draw anything, since they are only drawn from within
        // DrawLine.
        if (!isDrawLine && !isDrawControl && !isDrawTrans)
            return;

        if (Application.platform != RuntimePlatform.WindowsEditor)
            return;

        var pointList = logic.pointList;

        if (pointList.Count < 4)
            return;


        if (isDrawLine)
            DrawLine();

        if (isDrawControl)
            DrawControl(pointList);


        if (isDrawTrans)
            DrawTrans(pointList);
    }


    /// <summary>
    /// 绘制控制点
    /// </summary>
    private void DrawControl(System.Collections.Generic.List<HowinSplinePointVO> pointList)
    {
        var v3 = new Vector3(0.2f, 0.2f, 0.2f);
        // Steps by 3 over groups of four points: key point i is joined to handle i+1, handle i+2
        // to key point i+3, and both handles get cubes.
        for (var i = 0; i <= pointList.Count - 3; i += 3)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawLine(pointList[i].pos, pointList[i + 1].pos);
            Gizmos.DrawLine(pointList[i + 2].pos, pointList[i + 3].pos);

            Gizmos.color = Color.white;
            Gizmos.DrawCube(pointList[i + 1].pos, v3);
            Gizmos.DrawCube(pointList[i + 2].pos, v3);
        }
    }

    /// <summary>
    /// 绘制节点
    /// </summary>
    private void DrawTrans(System.Collections.Generic.List<HowinSplinePointVO> pointList)
    {
        for (int i = 0; i < pointList.Count; i++)
        {
            if (!pointList[i].isControl)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawSphere(pointList[i].pos, 0.4f);
            }
        }
    }

    /// <summary>
    /// 绘制路径
    /// </summary>
    private void DrawLine()
    {
        // Samples every 0.02 time units; a duration of 1 gives 50 samples and 49 segments.
        int maxNum = Mathf.CeilToInt(logic.duration/TIME_GAP);

        Vector3 prevVec = Vector3.zero;
        Vector3 currVec;

        for (int i = 0; i < maxNum; i++)
        {
            currVec = logic.GetPos(i * TIME_GAP);

            if (i > 0)
            {
                // Red is twice the segment length, so a 0.25-unit step gives 0.5 and faster
                // stretches read brighter.
                float co = (currVec - prevVec).magnitude*2f;
                Gizmos.color = new Color(co, 0, 0, 1);

                Gizmos.DrawLine(prevVec, currVec);

                // Every fifth sample, i.e. every 0.1 time units.
                if (i % 5 == 0)
                {
                    //绘制方向
                    DrawDirection(currVec, logic.GetRot(i * TIME_GAP));
                }
            }

            prevVec = currVec;
        }
    }

    /// <summary>
    /// 绘制方向
    /// </summary>
    private void DrawDirection(Vector3 currVec, Quaternion quat)
    {
        if (!isDrawDirection)
            return;

        Gizmos.color = Color.green;
        Gizmos.DrawLine(currVec, currVec + quat*Vector3.up*0.5f);

        Gizmos.color = Color.red;
        Gizmos.DrawLine(currVec, currVec + quat*Vector3.right*0.5f);

        Gizmos.color = Color.blue;
        Gizmos.DrawLine(currVec, currVec + quat*Vector3.forward*0.5f);
    }
}
