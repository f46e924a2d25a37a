/// <summary>
/// Lists the game modes; values run from 0 in declaration order.
/// </summary>
public enum GameModel
{
    冒险模式,
    解救同伴,
    无尽模式,
    Train,
    PartnerBattle,
}
