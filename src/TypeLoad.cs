/// <summary>
/// Values are fixed at 0 and 1.
/// </summary>
public enum TypeLoad
{
    //智能加载
    Intelligent = 0,
    //手动加载
    Manually = 1,


}
