/*
 * Turns the transforms in mTransforms into timed keyframes of a SplineInterpolator. It then
 * answers position and rotation queries by fraction of Duration, by absolute time or by a given
 * point. Setup must run before any getter, because it is the only place mSplineInterp is assigned
 * outside the gizmo code. In the editor, OnDrawGizmos rebuilds a separate interpolator on every
 * draw and traces the curve.
 */
using UnityEngine;

[AddComponentMenu("Splines/Spline Controller")]
[RequireComponent(typeof(SplineInterpolator))]
public class SplineController : MonoBehaviour
{
    private SplineInterpolator mSplineInterp;
    [DortanorInspectorLabel("总时长")]
    public float Duration = (1.0f);

    public Transform[] mTransforms;

    [DortanorInspectorLabel("移动时朝向方式")]
    public eOrientationMode OrientationMode = eOrientationMode.节点;

    [DortanorInspectorLabel("循环方式")]
    public eWrapMode WrapMode = eWrapMode.ONCE;

    [DortanorInspectorLabel("闭合")]
    public bool AutoClose = true;

    public void Setup(bool _isRot)
    {
        mSplineInterp = GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
        SetupSplineInterpolator(mSplineInterp, mTransforms);
        mSplineInterp.StartInterpolation(_isRot, WrapMode);
    }


    private void OnDrawGizmos()
    {
        if (mTransforms == null || mTransforms.Length < 2)
            return;
        // in case user deleted some of the franchise   EDITOR daze  ... 
        for (int i = 0; i < mTransforms.Length; i++)
        {
            if (mTransforms[i] == null)
            {
                return;
            }
        }
        SplineInterpolator theSplineInterp = GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
        SetupSplineInterpolator(theSplineInterp, mTransforms);

        theSplineInterp.StartInterpolation(false, WrapMode);

        Vector3 prevPosition = mTransforms[0].position;
        float incrDur = 0.0f;
        // Samples the curve every 0.01 s of spline time and colours each segment by twice its
        // length, so a 0.25-unit step is drawn at half red.
        while (incrDur < Duration)
        {
            incrDur += 0.01f;
            Vector3 pointOnCurve = theSplineInterp.GetHermiteAtTime(incrDur);
            float redValue = ((pointOnCurve - prevPosition).magnitude) * 2;
            Gizmos.color = new Color(redValue, 0, 0, 1);
            Gizmos.DrawLine(prevPosition, pointOnCurve);
            prevPosition = pointOnCurve;

        } // while...
    }



    /// fills in the interp instance, with user positions and times
    private void SetupSplineInterpolator(SplineInterpolator interp, Transform[] trans)
    {
        interp.Reset();
        // With four nodes and Duration 1, a closed spline uses steps of 0.25 (keys at 0, 0.25, 0.5
        // and 0.75, closing at 1.0). An open one uses steps of 1/3, so the last node lands on 1.
        float timeStep = AutoClose ? (Duration / trans.Length) : (Duration / ((trans.Length) - 1));

        int i = 0;
        for (; i < trans.Length; i++)
        {
            if (OrientationMode == eOrientationMode.节点)
            {
                interp.AddPoint(trans[i].position, trans[i].rotation, timeStep * i, new Vector2(0, 1));
            }
            else if (OrientationMode == eOrientationMode.切线)
            {
                Quaternion rotation;
                // In tangent mode each node faces the next one around its own up vector. The last
                // node faces the first when closed and otherwise keeps its own rotation.
                if (i != trans.Length - 1)
                    rotation = Quaternion.LookRotation(trans[i + 1].position - trans[i].position, trans[i].up);
                else if (AutoClose)
                    rotation = Quaternion.LookRotation(trans[0].position - trans[i].position, trans[i].up);
                else
                    rotation = trans[i].rotation;

                interp.AddPoint(trans[i].position, rotation, timeStep * i, new Vector2(0, 1));
            }
        }

        if (AutoClose)
            interp.SetAutoCloseMode((timeStep * i));

    } // Setup ... 



    /// <summary>
    /// 获取位置点（根据比例）
    /// </summary>
    /// <param name="percent">0-1</param>
    public Vector3 getPoint(float percent)
    {
        // percent is scaled to spline time, e.g. 0.5 with Duration 2 samples time 1.
        return mSplineInterp.GetHermiteAtTime(percent * Duration);
    }
    /// <summary>
    /// 获取位置点
    /// </summary>
    public Vector3 getPointAtTime(float time)
    {
        return mSplineInterp.GetHermiteAtTime(time);
    }


    /// <summary>
    /// 获取位置点
    /// </summary>
    public Vector3 getPointAtPoint(Vector3 point)
    {
        return mSplineInterp.GetHermiteAtPoint(point);
    }

    /// <summary>
    /// 获取旋转值
    /// </summary>
    public Quaternion getQuaternion(float percent)
    {
        return mSplineInterp.GetQuaternionAtTime(percent * Duration);
    }
    /// <summary>
    /// 获取旋转值
    /// </summary>
    public Quaternion GetQuaternionAtTime(float time)
    {
        return mSplineInterp.GetQuaternionAtTime(time);
    }


    /// <summary>
    /// 获取旋转值
    /// </summary>
    public Quaternion GetQuaternionAtPoint(Vector3 point)
    {
        return mSplineInterp.GetQuaternionAtPoint(point);
    }

    [ContextMenu("rename children")]
    private void RenameChildren()
    {
        for (int i = 0; i < mTransforms.Length; i++)
        {
            // D2 pads to two digits, so the tenth node becomes "pivot10".
            mTransforms[i].name = "pivot" + string.Format("{0:D2}", (i + 1));
        }
    }
} // class SplineController 
