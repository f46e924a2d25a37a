using UnityEngine;

/// <summary>
/// Boss 掉落的一个物品：等 time 秒后以 (100 - hideRandom)% 的机会掉在 road 道
/// </summary>
[System.Serializable]
public class BossDataDropItemVO : IDataSerializable
{
    [HowinInspectorLabel("等待时间")]
    public float time = 1f;
    [HowinInspectorLabel("种类")]
    public BossDataDropItemObsType obsType = BossDataDropItemObsType.障碍;
    [HowinInspectorLabel("物品编号")]
    public int obsId;
    [HowinInspectorLabel("跑道")]
    public int road;
    [HowinInspectorLabel("不掉落几率")]
    public int hideRandom;
    [HowinInspectorLabel("可打碎")]
    public bool obsDrop;
    [HowinInspectorLabel("障碍生命")]
    public int obsLife = 1;
    [HowinInspectorLabel("打碎后掉落编号")]
    public int obs2Id;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("time", ref time);
        dataSerializer.Serialize("obsType", ref obsType);
        dataSerializer.Serialize("obsId", ref obsId);
        dataSerializer.Serialize("road", ref road);
        dataSerializer.Serialize("hideRandom", ref hideRandom);
        dataSerializer.Serialize("obsDrop", ref obsDrop);
        dataSerializer.Serialize("obsLife", ref obsLife);
        dataSerializer.Serialize("obs2Id", ref obs2Id);
    }
}
