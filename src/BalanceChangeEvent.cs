using UnityEngine;

/// <summary>
/// 进入/离开平衡模式事件
/// </summary>
public class BalanceChangeEvent : GameEvent
{
    public const string Name = "BALANCE_CHANGE_EVT";
    public bool isBalance;
    public PlayerControl player;

    public BalanceChangeEvent(bool isBalance, PlayerControl player)
        : base(Name)
    {
        this.isBalance = isBalance;
        this.player = player;
    }
}
