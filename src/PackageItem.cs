using UnityEngine;

/// <summary>
/// 界面上的礼包按钮。礼包没买过时显示，点击弹出礼包推送界面
/// </summary>
public class PackageItem : MonoBehaviour
{
    /// <summary>
    /// 默认礼包
    /// </summary>
    public ItemIDCustom defaultPackageID = ItemIDCustom.RolePackage;
    public PayPosCustom FromPage;

    private ItemIDCustom packageID;
    private bool hasPackageID = false;

    public ItemIDCustom PackageID
    {
        get { return hasPackageID ? packageID : defaultPackageID; }
        set
        {
            packageID = value;
            hasPackageID = true;
        }
    }

    /// <summary>
    /// 礼包没买过才显示按钮。isDefault为true时换回默认礼包
    /// </summary>
    public void TryShow(bool isDefault)
    {
        if (isDefault)
        {
            hasPackageID = false;
        }
        gameObject.SetActive(ItemManager.instance.GetItem((int)PackageID).Count <= 0);
    }

    public void OnButtonClicked()
    {
        Vector3 viewPort = UIHelpGetCanvas.GetCanvas().worldCamera.WorldToViewportPoint(transform.position);
        PackagePushUI.showPackagePushUI((int)PackageID, viewPort, FromPage);
    }
}
