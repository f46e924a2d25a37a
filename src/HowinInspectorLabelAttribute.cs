using System;

/// <summary>
/// 面板上字段显示的中文名。keyGet/keySet/keyClear 让面板把字段值与 PlayerPrefs 的键关联（读、写、清除）
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class HowinInspectorLabelAttribute : Attribute
{
    public string label;
    public string keyGet;
    public string keySet;
    public bool keyClear;

    public HowinInspectorLabelAttribute(string label)
    {
        this.label = label;
    }
}
