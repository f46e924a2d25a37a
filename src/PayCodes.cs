/// <summary>
/// Each value must stay unique outside the range starts, since the codes are plain ints.
/// </summary>
public class PayCodes
{
    public const int PAY_RESURRECT = 30; //调用钻石付复活
    public const int PAY_RESURRECT_DIAMOND = 34; //调用钻石复活游戏结束的界面中
    public const int PAY_BUY_PROP = 40;
    public const int PAY_GIFT_BOX = 50; //武器等礼包
    public const int PAY_SHOP = 100;  //钻石购买商店

    public const int PAY_LOTTERY = 130; //抽奖支付

    public const int PAY_SKILL = 150; //技能系统

    /// <summary>
    /// I pon 
    /// </summary>
    public const int PAY_PET_MODULES = 170;//    PET module
    /// <summary>
    /// I pon common (170~219)
    /// </summary>
    public const int PAY_BUY_EGG_NORMAL = 170;//    Buy generic eggs
    public const int PAY_BUY_FOOD1 = 171;//         Buy Regular Pet Food
    public const int PAY_BUY_FOOD2 = 172;//         Buy high-grade pet Food 
    public const int PAY_BUY_PET_NET = 173;//       Buy Pet Nets
    public const int PAY_EVOLUE_PET = 174;//        Evolution pets 
    public const int PAY_EVOLUE_PET_SUPER = 175;//  Evolution of Super Pets
    public const int PAY_BUY_EGG_Super = 176;//     Buy Super Pet Eggs
    /// <summary>
    /// The end value is exclusive, so pet codes run 170 to 219 and PAY_PET_MODULES shares its value
    /// with PAY_BUY_EGG_NORMAL.
    /// </summary>
    public const int PAY_PET_MODULES_END = 220;//   PET module corresponding payment code range (170 ~ 219)

    /// <summary>
    /// Physical lottery game module corresponding to 230 ~ 249
    /// </summary>
    public const int PAY_GAME_LEVEL_MODULES = 230;//  Physical lottery game
    public const int PAY_GAME_LEVEL_PHYSIC_COIN = 230;//  Physical game to complete the lottery game part did not complete
    public const int PAY_GAME_LEVEL_PHYSIC_DIAMOND = 231;//Physical game to complete the lottery game part did not complete
    /// <summary>
    /// The end value is exclusive, so level codes run 230 to 249; a new code must stay below this
    /// to fall inside the range.
    /// </summary>
    public const int PAY_GAME_LEVEL_MODULES_END = 250;// Physical game module code corresponding to the payment range (230 ~ 249)
}
