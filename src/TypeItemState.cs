/// <summary>
/// Values differ from DealReason, so the two cannot be cast directly.
/// </summary>
public enum TypeItemState
{
    Unlock = 0,
    Upgrade = 1,
    Other = 2,
    // The managers' getItemState: nothing equipped yet is canBuy, below max level is canUpgrade (UIMain).
    NONE = Unlock,
    UPGRADE = Upgrade,
    MAXLEVEL = 5,
    NoActive = Unlock,
    Activable = Upgrade,
    Max = 8,
    none = Unlock,
    normal = Upgrade,
    max = 11,
    NoGet = Unlock,
    CanUp = Upgrade,
    canBuy = Unlock,
    canUpgrade = Upgrade,
}
