/*
 * Implements GameHelperInterface by forwarding each call to the game's DataController, payment
 * listener, video SDK helper and UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BearUIGameHelperInf : GameHelperInterface
{
	public bool IsExaminationDate ()
	{
		return DataController.instance.IsExaminationDate ();
	}

	public void SetShowSpecialUserBuyItem (int _itemId, DealReason _reson)
	{
		OnStartPayListenerImp.SetShowSpecialUserBuyItem (_itemId, _reson);
	}

	public bool IsIOS ()
	{
		return DataController.Is_IOS;
	}

	public void PlayVideo (CallBack_Void _callBack)
	{
		GMGSDKAssist.AndroidPlayVideo (-7, 1, 10, _callBack);
	}

	public bool IsUU ()
	{
		return DataController.is_UUChannel;
	}

	public void PlayFreeDiamondVideo (CallBack_Void_B _callBack)
	{
	}

	public void LevelUIItemClick (Button btn)
	{
		// A LevelUIItem button runs its own OnClick through its component, any other non-null
		// button has its onClick event invoked, and null does nothing.
		if (btn is LevelUIItem) {
			LevelUIItem template = btn.gameObject.GetComponent<LevelUIItem> ();
			if (template != null) {
				template.OnClick ();
			}
		} else if (btn != null) { //商店界面物品点击状态
			btn.onClick.Invoke ();
		}
	}

	public void ShowDialogUI ()
	{
		UIManager.instance.ShowPanel (UIPanelNames.DialogUI, 0);
	}

	public string DialogUIName ()
	{
		return UIPanelNames.DialogUI;
	}

	#region 卡片升级相关

	public void SaveUpgradeItemId (DealReason _reason, int _itemId, int _toLevel = 0)
	{
		// The call is skipped when DataController.instance is null.
		if (DataController.instance != null) {
			DataController.instance.SaveUpgradeItemId (_reason, _itemId, _toLevel);
		}
	}
    #endregion
}
