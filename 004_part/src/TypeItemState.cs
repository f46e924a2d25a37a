/// <summary>
/// Values differ from DealReason, so the two cannot be cast directly.
/// </summary>
public enum TypeItemState
{
    Unlock = 0,
    Upgrade = 1,
    Other = 2
}
