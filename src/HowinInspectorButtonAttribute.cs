using System;

/// <summary>
/// 面板上在字段前显示一个按钮，点击时调用对象上名为 methodName 的方法；isRefresh 为 true 时调用后刷新面板
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
public class HowinInspectorButtonAttribute : Attribute
{
    public string label;
    public string methodName;
    public bool isRefresh;

    public HowinInspectorButtonAttribute(string label, string methodName)
    {
        this.label = label;
        this.methodName = methodName;
    }
}
