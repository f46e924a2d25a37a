/*
 * Describes one debuff an obstacle applies: its icon, lifetime, add and remove rates, value range,
 * current value, target type and id lists. Serialize passes every field to a DataSerializer by ref
 * under a key. SetData copies another instance into this one. Enum fields go through the generic
 * Serialize overload, with the enum as the type argument.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObstacleComponentDebuffVO : IDataSerializable
{
    [DataSerializable]
    public ObstacleDebuffIcon iconId = ObstacleDebuffIcon.毒药;
    [DataSerializable]
    public float debuffLifeTime = 2;
    [DataSerializable]
    public float debuffAddSpeed = 1;
    [DataSerializable]
    public float debuffRemoveSpeed = 1;
    [DataSerializable]
    public float debuffMin = 0;
    [DataSerializable]
    public float debuffMax = 100;
    [DataSerializable]
    public float debuffCurr = 50;
    [DataSerializable]
    public ObstacleDebuffType debuffType = ObstacleDebuffType.NPC;
    [DataSerializable]
    public int debuffOtherId = 1;
    [DataSerializable]
    public int debuffOtherRemoveDistance = 48;
    /// <summary>
    /// This starts as an empty array rather than null, so SetData can read its Length on a freshly
    /// built instance.
    /// </summary>
    [DataSerializable]
    public int[] debuffSeflLiveIdList = new int[0];


    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize<ObstacleDebuffIcon>("iconId", ref iconId);
        dataSerializer.Serialize("debuffLifeTime", ref debuffLifeTime);
        dataSerializer.Serialize("debuffAddSpeed", ref debuffAddSpeed);
        dataSerializer.Serialize("debuffRemoveSpeed", ref debuffRemoveSpeed);
        dataSerializer.Serialize("debuffMin", ref debuffMin);
        dataSerializer.Serialize("debuffMax", ref debuffMax);
        dataSerializer.Serialize("debuffCurr", ref debuffCurr);
        dataSerializer.Serialize<ObstacleDebuffType>("debuffType", ref debuffType);
        dataSerializer.Serialize("debuffOtherId", ref debuffOtherId);
        dataSerializer.Serialize("debuffOtherRemoveDistance", ref debuffOtherRemoveDistance);
        dataSerializer.Serialize("debuffSeflLiveIdList", ref debuffSeflLiveIdList);
    }

    /// <summary>
    /// Copies every field from other. Both other and its id list must be non-null, because the
    /// list's Length is read directly.
    /// </summary>
    public void SetData(ObstacleComponentDebuffVO other)
    {
        this.iconId = other.iconId;
        this.debuffLifeTime = other.debuffLifeTime;
        this.debuffAddSpeed = other.debuffAddSpeed;
        this.debuffRemoveSpeed = other.debuffRemoveSpeed;
        this.debuffMin = other.debuffMin;
        this.debuffMax = other.debuffMax;
        this.debuffCurr = other.debuffCurr;
        this.debuffType = other.debuffType;
        this.debuffOtherId = other.debuffOtherId;
        this.debuffOtherRemoveDistance = other.debuffOtherRemoveDistance;
        // A new array is allocated and filled element by element, so later edits to either
        // instance's list do not reach the other. For example, copying {3, 7} gives a separate
        // two-element array holding 3 and 7.
        this.debuffSeflLiveIdList = new int[other.debuffSeflLiveIdList.Length];
        for (int i = 0; i < this.debuffSeflLiveIdList.Length; i++)
        {
            this.debuffSeflLiveIdList[i] = other.debuffSeflLiveIdList[i];
        }
    }
}
