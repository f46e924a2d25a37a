/*
 * Holds the settings for one enemy drop entry: a tag ID and note, the collectible ID to drop, and
 * its minimum and maximum count.
 */
using System.Xml.Serialization;
using UnityEngine;
using DG.Tweening;
using SimpleJSON;
using System;


[Serializable]
public class EnemyBaseDropVO
{
    [HowinInspectorLabel("标识ID")]
    public int dropTagID;
    [HowinInspectorLabel("备注说明")]
    public string dropTagNote;

    [HowinInspectorLabel("掉落收集物ID")]
    public int dropID;
    [HowinInspectorLabel("掉落最小数量")]
    public int minCount;
    [HowinInspectorLabel("掉落最大数量")]
    public int maxCount;
}
