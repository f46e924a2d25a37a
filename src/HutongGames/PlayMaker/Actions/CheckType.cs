namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// 距离检测方式
	/// </summary>
	public enum CheckType
	{
		直线距离,
		水平距离
	}
}
