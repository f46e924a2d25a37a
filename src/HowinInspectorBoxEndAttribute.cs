using System;

/// <summary>
/// 面板上在这个字段后结束 HowinInspectorBoxStart 开始的框
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class HowinInspectorBoxEndAttribute : Attribute
{
}
