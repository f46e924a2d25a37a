using System;

/// <summary>
/// 字段在编辑器中的名字。isShow 为字段是否显示，enable 为是否可以编辑
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class UniNameAttribute : Attribute
{
    public string name;
    public bool isShow;
    public bool enable = true;

    public UniNameAttribute(string name) : this(name, true)
    {
    }

    public UniNameAttribute(string name, bool isShow)
    {
        this.name = name;
        this.isShow = isShow;
    }
}
