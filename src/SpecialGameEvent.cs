using UnityEngine;

/// <summary>
/// special game 事件
/// </summary>
internal class SpecialGameEvent : GameEvent
{
    public const string Name = "SPECIAL_GAME_EVT";
	
    public SpecialGameType eventType;
	/// <summary>
	/// Extra value whose meaning depends on eventType; defaults to 0 when omitted.
	/// </summary>
	public int param = 0;

	/// <summary>
    /// special game 事件构造函数
    /// </summary>
    public SpecialGameEvent(SpecialGameType type,int _param = 0)
        : base(Name)
    {
        this.eventType = type;
		this.param = _param;
    }
}
