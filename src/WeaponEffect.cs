using UnityEngine;

/// <summary>
/// 换武器的界面特效：显示 duration 秒后自动隐藏
/// </summary>
public class WeaponEffect : MonoBehaviour
{
    public float duration = 1.5f;

    public void Show()
    {
        gameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", duration);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
