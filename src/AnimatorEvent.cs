using UnityEngine;

/// <summary>
/// Player animator 事件
/// </summary>
public class AnimatorEvent : GameEvent
{
    /// <summary>
    /// Listeners subscribe by this string, so changing it disconnects every handler.
    /// </summary>
    public const string Name = "Player_Animator_Evt";
	
    public AnimatorEventType eventType;
	/// <summary>
	/// Extra value whose meaning depends on eventType; defaults to 0 when omitted.
	/// </summary>
	public int param = 0;

	/// <summary>
    /// player animator 事件构造函数
    /// </summary>
    public AnimatorEvent(AnimatorEventType type,int _param = 0)
        : base(Name)
    {
        this.eventType = type;
		this.param = _param;
    }
}
