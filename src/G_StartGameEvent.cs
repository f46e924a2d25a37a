/// <summary>
/// 开始游戏事件（ResetInGame 重置数据后派发），curLevelId 小于0表示没有选关卡
/// </summary>
public class G_StartGameEvent : GameEvent
{
	public int curLevelId;

	public G_StartGameEvent(int curLevelId) : base("G_StartGameEvent"){
		this.curLevelId = curLevelId;
	}
}
