using UnityEngine;

/// <summary>
/// 障碍容器：一组一起移动的障碍，容器 id 与 ObstacleComponentFieldInfoData.containerId 对应
/// </summary>
public class ObstacleContainer : MonoBehaviour
{
    public int containerId;

    public ObstacleContainerFieldInfoData fieldInfo;

    /// <summary>
    /// 把 containerId 相同的障碍挂到容器下
    /// </summary>
    public void Collect(ObstacleComponent[] obstacles)
    {
        for (int i = 0; i < obstacles.Length; i++)
        {
            if (obstacles[i].fieldInfo != null && obstacles[i].fieldInfo.containerId == containerId)
                obstacles[i].transform.parent = transform;
        }
    }
}
