/*
 * Tweens a given transform to the target's world position and rotation with the chosen ease, and
 * remembers the start pose so Back can tween it home. Move must come before Back. With a duration
 * of zero or less, the pose is recorded but nothing moves.
 */
using UnityEngine;
using DG.Tweening;

// 摄像机跟随对象
[System.Serializable]
public class MoveTargetVO
{
    [HowinInspectorLabel("目标点")]
    public Transform target;
    [HowinInspectorLabel("时长")]
    public float duration;
    [HowinInspectorLabel("缓动")]
    public Ease ease = Ease.Linear;

    private Vector3 oldVec, oldQuat;

    public void Move(Transform moveTrans)
    {
        oldVec = moveTrans.position;
        oldQuat = moveTrans.rotation.eulerAngles;

        if (duration > 0) {
            moveTrans.DOMove(target.position, duration).SetEase(ease);
            moveTrans.DORotate(target.rotation.eulerAngles, duration).SetEase(ease);
        }
        
    }

    public void Back(Transform moveTrans)
    {
        if (duration > 0)
        {
            moveTrans.DOMove(oldVec, duration).SetEase(ease);
            moveTrans.DORotate(oldQuat, duration).SetEase(ease);
        }
    }
}
