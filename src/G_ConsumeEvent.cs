/// <summary>
/// 消耗道具事件（Last_Consume_Prop 改变时派发），监听者按类名注册
/// </summary>
public class G_ConsumeEvent : GameEvent
{
	/// <summary>
	/// 消耗的道具id
	/// </summary>
	public int itemId;

	public G_ConsumeEvent(int itemId) : base("G_ConsumeEvent"){
		this.itemId = itemId;
	}
}
