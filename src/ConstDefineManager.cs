
/// <summary>
/// 关卡用到的常量
/// </summary>
public static class ConstDefineManager
{
	/// <summary>
	/// 记录已通过的最高关卡的道具（数量就是关卡id）
	/// </summary>
	public const int levelIDItem = (int)ItemIDCustom.GameLevel;
}
