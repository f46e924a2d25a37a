/// <summary>
/// Values differ from DealReason, so the two cannot be cast directly.
/// </summary>
public enum TypeItemState
{
    Unlock = 0,
    Upgrade = 1,
    Other = 2,
    NONE = 3,
    UPGRADE = 4,
    MAXLEVEL = 5,
    NoActive = 6,
    Activable = 7,
    Max = 8,
    none = 9,
    normal = 10,
    max = 11,
    NoGet = 12,
    CanUp = 13,
    canBuy = 14,
    canUpgrade = 15,
}
