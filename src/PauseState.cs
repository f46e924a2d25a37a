/// <summary>
/// 游戏暂停的原因
/// </summary>
public enum PauseState
{
    无,
    Boss变身,
    玩家暂停,
}
