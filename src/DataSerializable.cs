using System;

/// <summary>
/// 标记 DataSerializer 读写的字段。factory 为数组或对象元素的工厂类型，editorName 为编辑器里显示的名字，
/// visible 为是否在编辑器里显示；defaultValue* 为工厂给结构体记录设置的默认值
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class DataSerializable : Attribute
{
    public Type factory;
    public bool visible = true;
    public string editorName;

    public int defaultValueInt;
    public float defaultValueFloat;
    public string defaultValueString = "";
    public float defaultValueV1;
    public float defaultValueV2;
    public float defaultValueV3;
}
