using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按类型给出赛道材质，材质从 Resources/Track/Materials/类型名 载入，每种只建一次
/// </summary>
public class TrackMaterialFactory
{
    private static readonly TrackMaterialFactory factory = new TrackMaterialFactory();

    public static TrackMaterialFactory Instance { get { return factory; } }

    private Dictionary<TrackMaterialType, TrackMaterial> materials = new Dictionary<TrackMaterialType, TrackMaterial>();

    public TrackMaterial GetMaterial(TrackMaterialType type)
    {
        TrackMaterial m;
        if (materials.TryGetValue(type, out m))
            return m;
        m = new TrackMaterial();
        m.type = type;
        m.material = Resources.Load<Material>("Track/Materials/" + type);
        switch (type)
        {
            case TrackMaterialType.Default:
                // 两侧各一条平的窄路肩
                m.leftRoadShoulder = new TrackMaterial.RoadShoulder[] { new TrackMaterial.RoadShoulder(1f, 0f) };
                m.rightRoadShoulder = new TrackMaterial.RoadShoulder[] { new TrackMaterial.RoadShoulder(1f, 0f) };
                break;
            case TrackMaterialType.Special1:
                // 开放路面：平路肩外再接一段 45° 的斜坡，纹理缓慢滚动
                m.isOpenRoadMaterial = true;
                m.otherMaterial = Resources.Load<Material>("Track/Materials/" + type + "_open");
                m.scrollSpeed = new Vector2(0f, 0.25f);
                m.leftRoadShoulder = new TrackMaterial.RoadShoulder[] { new TrackMaterial.RoadShoulder(1f, 0f), new TrackMaterial.RoadShoulder(2f, 45f) };
                m.rightRoadShoulder = new TrackMaterial.RoadShoulder[] { new TrackMaterial.RoadShoulder(1f, 0f), new TrackMaterial.RoadShoulder(2f, 45f) };
                break;
            case TrackMaterialType.Special2:
                // 碰撞网格单独生成，路点插值粗一些
                m.WAYPOINT_INTERPOLATION_RESOLUTION = 2;
                break;
        }
        materials[type] = m;
        return m;
    }
}
