using System;

/// <summary>
/// 面板上从这个字段开始画一个框，到 HowinInspectorBoxEnd 结束；isOpen 为框默认是否展开
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class HowinInspectorBoxStartAttribute : Attribute
{
    public bool isOpen;

    public HowinInspectorBoxStartAttribute(bool isOpen)
    {
        this.isOpen = isOpen;
    }
}
