using UnityEngine;

/// <summary>
/// 一个 Boss 的配置：编号、与主角保持的距离、按血量分组的掉落
/// </summary>
[System.Serializable]
public class BossData : IDataSerializable
{
    [HowinInspectorLabel("Boss编号")]
    public int bossId = 1;
    [HowinInspectorLabel("与主角距离")]
    public float playerDistance = 20f;
    public BossDataDropVO[] itemList = new BossDataDropVO[0];

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("bossId", ref bossId);
        dataSerializer.Serialize("playerDistance", ref playerDistance);
        dataSerializer.Serialize<BossDataDropVO>("itemList", ref itemList, DefaultDataSerializableFactory<BossDataDropVO>.Instance);
    }

    public void SetData(BossData data)
    {
        bossId = data.bossId;
        playerDistance = data.playerDistance;
        itemList = data.itemList;
    }
}
