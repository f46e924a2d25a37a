// Stand-in for the distribution SDK's channel ids (GameChannel), stored by the game as an int.
// No member is 0: a game that never stored its channel is on none of them.
public enum GameChannel
{
    Soldavan = 1,
    TanSuo,
    QIHOO_360,
    CHANNEL_LENOVO,
    BaoxuanTong,
    BaoxuanTong2,
    Channel_Tencent,
    广东苹果渠道,
    广东logo渠道,
    ZENRITIA_IPHONE,
    Renbezo_IOS,
}
