/// <summary>
/// One pay config: the price of something in fragments, coins, diamonds or money. GameHelper.dealPay
/// takes the first price set in that order; priceInLess is how much currency to buy when short.
/// </summary>
public class PayConfigItem
{
    public int id;
    public string desc = "";
    public int buyInFragmentId;
    public int priceInFragment;
    public int priceInCoin;
    public int priceInDiamond;
    public int priceInMoney;
    public int priceInLess;
}
