/// <summary>
/// Names specific item ids; MoWangBear and GTQ reuse ItemIDCustom role values.
/// </summary>
public enum AssignItem
{
    MechaBear = -100,
    熔焰麟 = 34,
    MoWangBear = ItemIDCustom.Role6,
    MoWangWeapon = 1105,

    GTQ = ItemIDCustom.Role4,
}
