/// <summary>
/// 游戏事件的基类。_TAG 是监听者在 GameEventDispatcher 中注册时所用的名字
/// </summary>
public class GameEvent
{
	private string tag;

	public GameEvent(string tag){
		this.tag = tag;
	}

	public string _TAG{
		get{ return tag; }
	}
}
