using UnityEngine;

/// <summary>
/// 地形的路段数据。dataPath 是 Resources 下 DataSerializer 格式的 SegmentSequence 文件，第一次取用时载入
/// </summary>
public class SegmentGeneratorEditorBehavior : MonoBehaviour
{
    [HowinInspectorLabel("路段数据")]
    public string dataPath;

    private Segment segment;

    public Segment segmentGenerator
    {
        get
        {
            if (segment == null && !string.IsNullOrEmpty(dataPath))
                segment = Load(dataPath);
            return segment;
        }
        set { segment = value; }
    }

    /// <summary>
    /// 载入路段数据；文件不存在时返回 null
    /// </summary>
    public static SegmentSequence Load(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
        {
            HowinLog.Error("Segment data not found: " + path);
            return null;
        }
        return DataSerializer.Load<SegmentSequence>(asset.bytes, DefaultDataSerializableFactory<SegmentSequence>.Instance);
    }
}
