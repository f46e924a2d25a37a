/// <summary>
/// Attack target kind: None 0 is the default, BOSS is 1, ENEMY is 2.
/// </summary>
public enum WeaponAttackType
{
    None,
    BOSS,
    ENEMY
}
