using UnityEngine;

/// <summary>
/// Boss 血量不低于 lifeMin 时的一组掉落；放完后从 roundInd 起循环
/// </summary>
[System.Serializable]
public class BossDataDropVO : IDataSerializable
{
    [HowinInspectorLabel("最低血量")]
    public float lifeMin;
    [HowinInspectorLabel("循环起点")]
    public int roundInd;
    public BossDataDropItemVO[] itemList = new BossDataDropItemVO[0];

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("lifeMin", ref lifeMin);
        dataSerializer.Serialize("roundInd", ref roundInd);
        dataSerializer.Serialize<BossDataDropItemVO>("itemList", ref itemList, DefaultDataSerializableFactory<BossDataDropItemVO>.Instance);
    }
}
