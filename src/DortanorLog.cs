/// <summary>
/// HowinLog 的另一个名字
/// </summary>
public class DortanorLog : HowinLog
{
}
