/// <summary>
/// GameDataManager 中数据改变时派发的事件，监听者按类名注册，再从 GameDataManager 读取新值
/// </summary>
public class G_TimeRemainChangeEvent : GameEvent
{
	public G_TimeRemainChangeEvent() : base("G_TimeRemainChangeEvent"){
	}
}
