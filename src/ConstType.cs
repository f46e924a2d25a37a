/// <summary>
/// Holds shared static values: string sprite and label names, and integer prices and amounts, all
/// read by field name. None of the fields is readonly, so any code can reassign them at runtime.
/// </summary>
public class ConstType
{
	public static string LIANG_STAR = "gq_liangxingxing";
	public static string AN_STAR = "gq_anxingxing";
	public static string HEI_STAR = "gq_heixingxing";

	public static string PERMANENT_PHYSICAL = "无限";

	public static string WIN_SPRTENAME = "guanqiajiesuan_18";
	public static string LOSE_SPRITENAME = "guanqiajiesuan_1";

	public static string VIP_LINGQU_NAME = "gq_viplingqutext";
	public static string VIP_YILINGQU_NAME = "gq_vipyilingqutext";

	public static string c_lose_spriteName = "allstar_end_";

	public static int physical_coin_price = 2500;
	public static int physical_coin_number = 10;
	public static int physical_diamond_price = 70;
}
