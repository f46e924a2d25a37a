/// <summary>
/// HowinInspectorLabel 的另一个名字
/// </summary>
public class DortanorInspectorLabelAttribute : HowinInspectorLabelAttribute
{
    public DortanorInspectorLabelAttribute(string label) : base(label)
    {
    }
}
