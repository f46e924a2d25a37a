/*
 * Gives UI buttons one-line handlers that open the store, gift, upgrade-all or notice panels.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIHelper : MonoBehaviour
{
    public UnityEvent onEvent;
    public void ExecuteEvent()
    {
        // The null check stops an exception when no event is assigned.
        if (onEvent != null)
            onEvent.Invoke();
    }

    public void OnClickStore()
    {
        StoreUI.Show(null);
    }
    public void onClickExitingEvents()
    {
    }

    public void onClickNothing()
    {
        NoticeUI.Show("该功能尚未开启，敬请期待！");
    }

    public void onClickGift()
    {
        GiftUI.Show(GiftType.ZJGift, null);
    }

    public void onClickUpgradeAll()
    {
        UpgradeAllUI.Show(0);
    }
}
