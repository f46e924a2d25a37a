using UnityEngine;

/// <summary>
/// 赛道材质：显示材质、路点插值精度和两侧路肩
/// </summary>
public class TrackMaterial
{
    /// <summary> 一段路肩：宽度和抬起角度（度） </summary>
    public class RoadShoulder
    {
        public float shoulderWidth;
        public float angle;

        public RoadShoulder(float shoulderWidth, float angle)
        {
            this.shoulderWidth = shoulderWidth;
            this.angle = angle;
        }
    }

    public TrackMaterialType type;

    public Material material;

    /// <summary> 开放路面（如水面）显示用的材质 </summary>
    public Material otherMaterial;

    public bool isOpenRoadMaterial;

    /// <summary> 每两个路点之间插入的份数 </summary>
    public int WAYPOINT_INTERPOLATION_RESOLUTION = 4;

    public RoadShoulder[] leftRoadShoulder = new RoadShoulder[0];

    public RoadShoulder[] rightRoadShoulder = new RoadShoulder[0];

    /// <summary> 开放路面的纹理每秒滚动量 </summary>
    public Vector2 scrollSpeed;

    /// <summary> 当前纹理偏移 </summary>
    public Vector2 textureOffset;

    /// <summary>
    /// 每帧滚动开放路面的纹理，偏移保持在 0..1
    /// </summary>
    public void DynamicMaterial()
    {
        if (!isOpenRoadMaterial)
            return;
        textureOffset += scrollSpeed * Time.deltaTime;
        textureOffset = new Vector2(textureOffset.x - Mathf.Floor(textureOffset.x), textureOffset.y - Mathf.Floor(textureOffset.y));
    }
}
