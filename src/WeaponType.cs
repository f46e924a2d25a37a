/// <summary>
/// 武器id：weaponAttrCfg.xml里各武器的itemId（desc 武器1..武器5），WeaponManager.getWeapon按此取武器
/// </summary>
public enum WeaponType
{
    WEAPON1 = 1100,
    WEAPON2 = 1101,
    WEAPON3 = 1102,
    WEAPON4 = 1103,
    WEAPON5 = 1104,
}
