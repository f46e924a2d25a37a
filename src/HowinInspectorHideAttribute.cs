using System;

/// <summary>
/// 面板上不显示这个字段
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class HowinInspectorHideAttribute : Attribute
{
}
