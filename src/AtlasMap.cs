using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图集：图集名和里面的图片，放在Resources/UI/Atals/下，由ImageUtil.LoadAll读取
/// </summary>
public class AtlasMap : ScriptableObject
{
    public string mAtalsName;
    public List<Sprite> Sprites = new List<Sprite>();
}
