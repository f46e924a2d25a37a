/// <summary>
/// Passed to dealSuccess and SaveUpgradeItemId to say why a purchase happened.
/// </summary>
public enum DealReason
{
    Unlock = 0,
    Upgrade = 1,
    QuickUpgrade = 2,
    Other = 3
}
