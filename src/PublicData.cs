/// <summary>
/// 公用数据
/// </summary>
public class PublicData
{

    /// <summary>
    /// 服务器宠物模板的版本号
    /// </summary>
    public int serverPetVersion = 1;

    /// <summary>
    /// 本地宠物模版的版本号
    /// </summary>
    public int localPetVersion = 2;

    /// <summary>
    /// Flag name kept as it stands; only the default false is set here.
    /// </summary>
    public bool isNeedDeletLocal = false;

}
