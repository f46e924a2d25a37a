/// <summary>
/// 预载的装饰物：ID 和数量
/// </summary>
[System.Serializable]
public class PreloadingBuildData
{
    public int buildId;

    public int count = 1;
}
