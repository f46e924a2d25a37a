/// <summary>
/// Explicit charge ids for quick upgrades per item kind, gifts and TenLottery, not in numeric
/// order.
/// </summary>
public enum ChargeIDCustom
{
    Neno = 0,
    RoleQuickUpgrade = 8,
    PetQuickUpgrade = 25,
    RiderQuickUpgarde = 26,
    WeaponQuickUpgrade = 27,
    TenLottery = 28,

    FlyQuickUpgrade = 21,



    RoleGift = 10,
    PetGift = 12,
    RiderGift = 11,
    WeaponGift = 13,
    LimitGift = 15,

    FlyEquipmentGift = 18,
}
