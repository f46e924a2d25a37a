/*
 * A serializable rule that changes bullet damage when a bullet of formType hits a boss whose
 * current type is toType. The type field chooses how fixedAttack is applied.
 */
using UnityEngine;
using Howin;

[System.Serializable]
public class BossBulletTypeAttack {
	[HowinInspectorLabel("攻击力方案", keyClear = true, keySet = "强制,强制;增加,增加;翻倍,翻倍")]
	public BossBulletTypeAttackType type;
	[HowinInspectorLabel("子弹属性")]
	public WeaponBulletType formType = WeaponBulletType.无属性;
	[HowinInspectorLabel("Boss属性")]
	public WeaponBulletType toType = WeaponBulletType.无属性;
    [HowinInspectorLabel("强制攻击力", keyGet = "强制,;增加,攻击力增加量;翻倍,攻击力倍率")]
    public float fixedAttack = 1;
}
