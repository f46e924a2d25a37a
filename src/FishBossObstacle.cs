/*
 * Links an obstacle to fish-boss data. GetBaseData returns the bossData field, CreatBaseData
 * builds a separate FishBossData without storing it, and GetDataType reports FishBoss.
 */
using System.Xml.Serialization;
using UnityEngine;
using DG.Tweening;
using SimpleJSON;
using Data;

public class FishBossObstacle: ObstaclesBase
{
    public override ObstaclesBaseData GetBaseData()
    {
        return bossData;
    }
    public override ObstaclesBaseData CreatBaseData()
    {
        return new FishBossData() ;
    }

    public override ObstaclesBaseDataType GetDataType()
    {
        return ObstaclesBaseDataType.FishBoss;
    }
    public FishBossData bossData = new FishBossData();
}
