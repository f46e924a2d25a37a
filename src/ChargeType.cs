/// <summary>
/// The kind of a charge item in the charge table (ChargeItem.type); 0 is a plain purchase.
/// </summary>
public enum ChargeType
{
    Diamond = 1,
    diamondShop = 2,
    forVipCard = 3,
    VIP = 4,
}
