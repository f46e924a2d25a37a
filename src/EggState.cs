//抽卡的状态
public enum EggState
{
	/// <summary>
	/// Egg 1, BrokenEgg 2, Hatching 3, Hatched explicitly 0; stored ints depend on these.
	/// </summary>
	Egg = 1,//蛋
	BrokenEgg,//碎蛋
	Hatching,//孵蛋
	Hatched = 0,    //孵蛋之后
}
