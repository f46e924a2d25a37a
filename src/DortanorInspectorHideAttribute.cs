/// <summary>
/// HowinInspectorHide 的另一个名字
/// </summary>
public class DortanorInspectorHideAttribute : HowinInspectorHideAttribute
{
}
