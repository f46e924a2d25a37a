/*
 * Serializable settings that tween one transform to a target and back with DOTween, and snap it to
 * a fixed scene pose and back. Move records the local pose and parent, and the world pose, then
 * detaches and tweens. Back tweens to the recorded world pose. Rest kills the tweens and restores
 * the parent and local pose, so Move must run before Back or Rest. SceneTo and SceneBack form a
 * similar pair for the fixed pose.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class MoveSceneVO
{
    [HowinInspectorLabel("移动对象")]
    public Transform moveTrans;
    [HowinInspectorLabel("移动目标点")]
    public Transform target;
    [HowinInspectorLabel("时长")]
    public float duration;
    [HowinInspectorLabel("缓动")]
    public Ease ease = Ease.Linear;
    [HowinInspectorLabel("新场景位置")]
    public Vector3 scenePos = Vector3.zero;
    [HowinInspectorLabel("新场景旋转")]
    public Quaternion sceneRot = Quaternion.identity;
    [HowinInspectorLabel("新场景缩放")]
    public Vector3 sceneScale = Vector3.one;


    private Vector3 oldVec, oldQuat;
    private Vector3 pos;
    private Quaternion quat;
    private Vector3 scale;
    private Transform parent;

    private Vector3 sPos;
    private Quaternion sQuat;
    private Vector3 sScale;

    public void InitMoveTrans(Transform tr)
    {
        // Keeps an inspector-assigned transform and only fills an empty slot.
        if (moveTrans == null)
            moveTrans = tr;
    }

    public void Move()
    {
        //保存之前transform
        pos = moveTrans.localPosition;
        quat = moveTrans.localRotation;
        scale = moveTrans.localScale;
        parent = moveTrans.parent;

        //保存同场景坐标系下的移动前值
        oldVec = moveTrans.position;
        // Stored as Euler angles because DORotate takes Euler targets.
        oldQuat = moveTrans.rotation.eulerAngles;

        // Detaching lets the tweens run in world space regardless of the parent. With a duration
        // of zero or less, the object is detached but not moved.
        moveTrans.parent = null;
        if (duration > 0)
        {
            moveTrans.DOMove(target.position, duration).SetEase(ease);
            moveTrans.DORotate(target.rotation.eulerAngles, duration).SetEase(ease);
        }
    }

    public void Back()
    {
        if (duration > 0)
        {
            moveTrans.DOMove(oldVec, duration).SetEase(ease);
            moveTrans.DORotate(oldQuat, duration).SetEase(ease);
        }
    }

    public void Rest()
    {
        // Stops any running move tweens before restoring, so they cannot overwrite the restored
        // pose.
        DOTween.Kill(moveTrans);
        moveTrans.parent = parent;
        moveTrans.localPosition = pos;
        moveTrans.localRotation = quat;
        moveTrans.localScale = scale;
    }

    public void SceneTo()
    {
        // Kills the tweens, saves the world pose and local scale for SceneBack, then places the
        // object at the fixed world pose.
        DOTween.Kill(moveTrans);
        sPos = moveTrans.position;
        sQuat = moveTrans.rotation;
        sScale = moveTrans.localScale;
        moveTrans.position = scenePos;
        moveTrans.rotation = sceneRot;
        moveTrans.localScale = sceneScale;
    }

    public void SceneBack()
    {
        moveTrans.position = sPos;
        moveTrans.rotation = sQuat;
        moveTrans.localScale = sScale;
    }
}
