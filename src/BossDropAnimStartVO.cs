using UnityEngine;
using DG.Tweening;

/// <summary>
/// Boss 掉落物的出手配置：从 startPoint 经 centerPoint 飞到落点（落点偏移 endPointGap，Boss 本地坐标）
/// </summary>
[System.Serializable]
public class BossDropAnimStartVO
{
    [HowinInspectorLabel("种类")]
    public BossDataDropItemObsType obsType = BossDataDropItemObsType.障碍;
    [HowinInspectorLabel("物品编号")]
    public int obsId;
    [HowinInspectorLabel("攻击动画")]
    public int animInd;
    public Transform startPoint;
    public Transform centerPoint;
    [HowinInspectorLabel("落点偏移")]
    public Vector3 endPointGap;
    [HowinInspectorLabel("飞行时间")]
    public float dropTime = 1f;
    public Ease moveEase = Ease.Linear;
    [HowinInspectorLabel("播放音效")]
    public bool isSnd;
    [HowinInspectorLabel("音效几率")]
    public int sndRandom = 100;
    [HowinInspectorLabel("音效")]
    public string sndDrop;
}
