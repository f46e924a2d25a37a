using UnityEngine;

/// <summary>
/// Boss 变成 bulletType 属性时 rendererObj 换用的材质
/// </summary>
[System.Serializable]
public class BossMaterialEffectVO
{
    public WeaponBulletType bulletType = WeaponBulletType.无属性;
    public Renderer rendererObj;
    public Material materialObj;
}
