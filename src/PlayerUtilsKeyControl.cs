
//键值
public class PlayerUtilsKeyControl {


    /// <summary>
    /// 隐藏加钻石功能
    /// </summary>
	public static string SendDiamondCondition = "SendDiamond";

    /// <summary>
    /// Shared key strings; each value matches its field name, so a key is referred to by field
    /// rather than retyped.
    /// </summary>
    public static string gongfuBearTime = "gongfuBearTime";
    public static string birthdayBearTime = "birthdayBearTime";
    public static string marsBearTime = "marsBearTime";
    public static string stampCount = "stampCount";

    /// <summary>
    /// Three separate keys, one per date part.
    /// </summary>
    public static string year = "year";
    public static string mouth = "mouth";
    public static string day = "day";
}
