using UnityEngine;

/// <summary>
/// 主角的坐骑/船：驾驶者模型、披风（河流模式的外衣）
/// </summary>
public class ShipsControl : MonoBehaviour
{
    public int playerId = 0;
    public PlayerModelController driverModelCtrl;
    public GameObject coatPrefab;

    private GameObject coat;

    public bool isHaveDriver
    {
        get { return driverModelCtrl != null && driverModelCtrl.gameObject.activeSelf; }
    }

    /// <summary>
    /// 穿上外衣；withEffect 为真时同时播放换装动画
    /// </summary>
    public void CreateCoat(bool withEffect)
    {
        if (coat == null && coatPrefab != null)
        {
            coat = Instantiate(coatPrefab, transform);
        }
        if (coat != null)
        {
            coat.SetActive(true);
            if (withEffect && driverModelCtrl != null)
                driverModelCtrl.aniControl.playLevelUp();
        }
    }

    public void HideCoat()
    {
        if (coat != null)
            coat.SetActive(false);
    }
}
