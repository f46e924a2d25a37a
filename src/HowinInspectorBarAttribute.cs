using System;

/// <summary>
/// 面板上在字段旁画一条分隔线；isPre 为 true 时画在字段前，否则画在字段后
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class HowinInspectorBarAttribute : Attribute
{
    public bool isPre = true;
}
