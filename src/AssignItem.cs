/// <summary>
/// Some members reuse ItemIDCustom values so they stay equal when those change.
/// </summary>
public enum AssignItem
{
    MechaBear = -100,
    熔焰麟 = 34,
    MoWangBear = (int)ItemIDCustom.Role6,
    MoWangWeapon = 1105,

    GTQ = (int)ItemIDCustom.Role4,
}
