/*
 * Pairs a bullet type with an effect object, and BossControl shows only the objects that match its
 * current type.
 */
using UnityEngine;

[System.Serializable]
public class BossBulletEffectVO {
	[HowinInspectorLabel("属性")]
	public WeaponBulletType bulletType;
    /// <summary>
    /// A null object is skipped when effects are switched.
    /// </summary>
    [HowinInspectorLabel("特效")]
    public GameObject effectObj;
}
