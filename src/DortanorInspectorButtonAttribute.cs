/// <summary>
/// HowinInspectorButton 的另一个名字
/// </summary>
public class DortanorInspectorButtonAttribute : HowinInspectorButtonAttribute
{
    public DortanorInspectorButtonAttribute(string label, string methodName) : base(label, methodName)
    {
    }
}
