/// <summary>
/// Temporary skill kinds numbered 0 to 19 in declaration order, with None as the zero default;
/// inserting a member mid-list renumbers all later ones.
/// </summary>
public enum TempSkillTypeV2
{
    None,
    SpeedUp,
    Fly,
    Magnet,
    GrowUp,
    ClearObstacle,
    Resurrect,
    DeathGoOn,
    ObstacleToGold,
    Shield,
    ChangeMusic,
    DoubleCoin,
    DirectorCard,
    SkillMagnet,
    SnowBall,
    SkillMusic,
    ShipEat,
    ShipFire,
    SpoutWater,
    DriverAttack
}
