using System;

/// <summary>
/// 面板上字段是否只读
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class HowinInspectorReadonlyAttribute : Attribute
{
    public bool isReadonly;

    public HowinInspectorReadonlyAttribute(bool isReadonly)
    {
        this.isReadonly = isReadonly;
    }
}
