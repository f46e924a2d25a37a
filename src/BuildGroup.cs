using UnityEngine;

/// <summary>
/// 一套装饰方案：按数据把 Resources/Build/ID 的装饰物摆到位
/// </summary>
public class BuildGroup : MonoBehaviour
{
    public BuildGroupData data;

    public void CreateBuildGroup(BuildGroupData data)
    {
        this.data = data;
        if (data.buildIds == null)
            return;
        for (int i = 0; i < data.buildIds.Length; i++)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("Build/" + data.buildIds[i]));
            go.transform.parent = transform;
            go.transform.localPosition = data.localPositions != null && i < data.localPositions.Length ? data.localPositions[i] : Vector3.zero;
            go.transform.localRotation = data.localRotations != null && i < data.localRotations.Length ? data.localRotations[i] : Quaternion.identity;
            go.transform.localScale = data.localScales != null && i < data.localScales.Length ? data.localScales[i] : Vector3.one;
        }
    }
}
