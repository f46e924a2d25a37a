/// <summary>
/// 升级后打开系统界面的动作
/// </summary>
public enum SysOpenAction
{
    NoAction = 0,
}
