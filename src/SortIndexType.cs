using UnityEngine;

/// <summary>
/// Values follow declaration order: Default 0, Canvas 1, SortOrder 2.
/// </summary>
public enum SortIndexType
{
    Default,    // 默认0
    Canvas,     // 1, Render order in canvas(Ignored when depth != -1).
    SortOrder,  // 2, Render order in Sort Layer(The smaller the value, the later it will be rendered. Ignored when SortLayer = Default)
}
