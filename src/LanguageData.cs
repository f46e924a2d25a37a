/// <summary>
/// 文字配置的一条：键和内容（FileUtil 读写的配置 LanguageDataList）
/// </summary>
public class LanguageData
{
    public string DataKey;
    public string Content;
}
