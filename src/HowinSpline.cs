/*
 * Editor-authored path built from an ordered list of point transforms. Init feeds them, with the
 * closing, looping, duration and time-split settings, into a HowinSplineLogic whose samples
 * GetPos, GetRot and GetScale return. During editing every gizmo pass rebuilds the logic, so moved
 * points show at once. In play mode it only shares the logic built at Start with the drawing
 * component.
 */
using Howin;
using UnityEngine;

/// <summary>
/// 路径
/// </summary>
[RequireComponent(typeof (HowinSplineDraw))]
public class HowinSpline : MonoBehaviour
{
    private const float TIME_GAP = 0.02f;


    /// <summary>
    /// 是否闭合
    /// </summary>
    [HowinInspectorLabel("是否闭合")]
    public bool isClose = false;

    /// <summary>
    /// 是否循环
    /// </summary>
    [HowinInspectorLabel("是否循环")]
    public bool isLoop = false;

    /// <summary>
    /// 持续时间
    /// </summary>
    [HowinInspectorLabel("持续时间")]
    public float duration = 1;

    [HowinInspectorLabel("长度")]
    public float distance;

    /// <summary>
    /// 时间分割类型
    /// </summary>
    [HowinInspectorLabel("时间分割类型")]
    public HowinSplineTimeType timeType = HowinSplineTimeType.距离;

    /// <summary>
    /// 点集合
    /// </summary>
    public Transform[] transList;

    /// <summary>
    /// FishSplineManager and FishSplineTimeControl act on this instance's pointList, and fish copy
    /// points from it.
    /// </summary>
    public HowinSplineLogic logic = new HowinSplineLogic();

    private HowinSplineDraw splineDraw;

    /// <summary>
    /// With fewer than two points the logic is left unbuilt.
    /// </summary>
    public void Init()
    {
        if (transList.Length < 2)
            return;

        logic.Init(isClose, isLoop, duration, timeType, transList);
    }

    public Vector3 GetPos(float time)
    {
        return logic.GetPos(time);
    }

    public Quaternion GetRot(float time)
    {
        return logic.GetRot(time);
    }

    public Vector3 GetScale(float time)
    {
        return logic.GetScale(time);
    }


    #region 编译器效果

    void OnDrawGizmos()
    {
        // In play mode nothing is rebuilt, and an unbuilt logic is skipped.
        if (Application.isPlaying)
        {
            if(logic.pointList.Count == 0)
                return;
        }
        else
        {
            Init();    
        }

        if (splineDraw == null)
        {
            splineDraw = GetComponent<HowinSplineDraw>();
        }

        if (splineDraw != null)
        {
            splineDraw.logic = logic;
        }

        if (logic != null)
        {
            if (logic.pointList.Count > 0)
            {
                // Shows the last point's distance value as this path's length.
                distance = logic.pointList[logic.pointList.Count - 1].distance;
            }
        }
    }

    #endregion

    #region 按钮功能

    [HowinInspectorTag("节点")]
    [HowinInspectorButton("重命名节点", "RenameChildren")]
    [HowinInspectorButton("添加节点（名字排序）", "AutoAddPoint1")]
    public bool AutoAddPoint1Bln = false;

    /// <summary>
    /// Names points P_00, P_01 and so on in list order.
    /// </summary>
    private void RenameChildren()
    {
        for (int i = 0; i < transList.Length; i++)
        {
            transList[i].name = "P_" + string.Format("{0:D2}", i);
        }
    }

    /// <summary>
    /// Rebuilds the point list from the children sorted by name; with zero-padded names from
    /// RenameChildren, P_10 sorts after P_09.
    /// </summary>
    private void AutoAddPoint1()
    {
        Transform[] arrTrans = new Transform[transform.childCount];
        string[] arrName = new string[arrTrans.Length];

        int ind = 0;
        foreach (Transform iTrans in transform)
        {
            arrTrans[ind] = iTrans;
            arrName[ind] = iTrans.name;
            ind++;
        }

        System.Array.Sort(arrName, arrTrans);

        transList = new Transform[arrTrans.Length];

        ind = 0;
        for (int i = 0; i < arrTrans.Length; i++)
        {
            transList[i] = arrTrans[i];
        }
    }

    #endregion
}
