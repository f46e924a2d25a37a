/*
 * Serializable settings for one shark entry: fish and curve IDs, chase and restore times, a
 * positional offset and an integer probability.
 */
using UnityEngine;
using System;
[Serializable]
public class FishAwardShark
{
    [HowinInspectorLabel("鲨鱼ID")]
    public int fishId;
    [HowinInspectorLabel("曲线ID")]
    public int curveId;
    [HowinInspectorLabel("追赶时间")]
    public float catchTime;
    [HowinInspectorLabel("恢复时间")]
    public float restoreTime;
    [HowinInspectorLabel("偏移")]
    public Vector3 offset;
    [HowinInspectorLabel("出现概率")]
    public int probability;
}
