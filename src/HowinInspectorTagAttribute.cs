using System;

/// <summary>
/// 面板上在字段前显示的分组标题
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class HowinInspectorTagAttribute : Attribute
{
    public string tag;

    public HowinInspectorTagAttribute(string tag)
    {
        this.tag = tag;
    }
}
