/// <summary>
/// 预载的障碍：生成类型、ID 和数量
/// </summary>
[System.Serializable]
public class PreloadingObstacleData
{
    public SpawnType spawnType = SpawnType.障碍物;

    public int spawnId;

    public int count = 1;
}
