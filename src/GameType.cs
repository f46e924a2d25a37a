/// <summary>
/// Numbers each game type explicitly, from 捕鱼赛 at -1 to Game_Red at 7.
/// </summary>
public enum GameType
{
    捕鱼赛 = -1,
    兑换券入口 = 0,
    话费赛 = 1,
    红包赛 = 2,
    普通比赛 = 3,
    isRescueMission = 4,
    isDouble = 5,
    isSlotMachine = 6,
    Game_Red = 7,
}
