/*
 * Serializable record pairing a map name with total time, appearance weight and a probability
 * value.
 */
using UnityEngine;
using System;
[Serializable]
public class FishAwardProbVO
{
    [HowinInspectorLabel("地图名字")]
    public string mapName;
    [HowinInspectorLabel("总时间")]
    public float time;
    [HowinInspectorLabel("出现权重")]
    public float weight;
    [HowinInspectorLabel("出现概率（只读）")]
    public float prob;
}
