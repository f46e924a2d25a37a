using UnityEngine;

/// <summary>
/// 主角武器射出的子弹：带伤害值，击中后隐藏
/// </summary>
public class WeaponBulletControl : MonoBehaviour
{
    [HowinInspectorLabel("伤害")]
    public float hurt = 1f;
    [HowinInspectorLabel("伤害倍率")]
    public float hurtMult = 1f;

    public float GetHurt()
    {
        return hurt * hurtMult;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
