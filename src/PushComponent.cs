/*
 * Presents a purchase offer from a PushResult at level end and can schedule a full-screen
 * follow-up. ShowPushItem stores the result and sets up the pay button, the notice text and either
 * a package image or a model. When the level-end force-push conditions hold, it uses Invoke to
 * call a full-screen method after FullScreenPackagePushDelay. isPreparingPush marks a pending
 * delayed push and blocks the buy button until the invoked method clears it; the static
 * FullScreenPushTimeLimit is shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PushComponent : MonoBehaviour
{
	public UnityEngine.Canvas canvas;
	public string PushUIName;
	public PayPosCustom PushPage;
	/// <summary>
	/// Each scheduled package or dialog push takes one from this shared count, and no more are
	/// scheduled once it reaches 0.
	/// </summary>
	public static int FullScreenPushTimeLimit = 2;
	[DortanorInspectorLabel("全屏推送礼包 弹出时间")]
	public float FullScreenPackagePushDelay;
	public UIModelHelper m_model;
	public Button payButton;
	public Image packageImage;
	public Sprite[] packageSpriteList;
	public Text pushText;
	public PackageShake shake;
	private PushResult result;
	private bool fullScreenPush;
	[HideInInspector]
	public bool isPreparingPush = false;
	
	public void ShowPushItem (PushResult result, bool FullScreenPush = true)
	{
		this.result = result; 
		this.fullScreenPush = FullScreenPush;
		InitComponent ();
	}

	private void InitComponent ()
	{
		// The function-UI push depends only on the result strings and the stored flag, so it is
		// scheduled even for random pushes that hide this object below.
		if (!string.IsNullOrEmpty (result.PushToUIStrings) && isPushFunctionUI) {
			isPreparingPush = true;
			// Invoke takes the method name as a string, so renaming ShowFunctionPush,
			// ShowPackagePush or ShowPushDialog breaks these calls without a compile error.
			Invoke ("ShowFunctionPush", FullScreenPackagePushDelay);
		}

		if (result.pushType == PushGiftType.Random) {
			gameObject.SetActive (false);
		} else {
			payButton.GetComponent<PayCostTip>().setPayCost(result.payData.getPayConfigIDUnlock());
			pushText.text = PushManager.getPushNotice (result.itemId);
			if (result.isPackageGift) {
				// The !isPreparingPush check keeps a second full-screen push from stacking on top
				// of a pending function-UI push.
				if (DataController.instance.isForcePushOnLevelEnd () && !isPreparingPush && fullScreenPush && FullScreenPushTimeLimit > 0) {
					FullScreenPushTimeLimit --;
					isPreparingPush = true;
					Invoke ("ShowPackagePush", FullScreenPackagePushDelay);
				}

				packageImage.gameObject.SetActive (true);
				// The sprite is cleared first so the null check below can tell whether the list
				// held a match.
				packageImage.sprite = null;
				if (packageSpriteList != null) {
					foreach (var item in packageSpriteList) {
						// The first sprite in array order whose name ends with the id's digits is
						// used; for id 12, a sprite named gift_12 matches.
						if (item.name.EndsWith (result.itemId.ToString ())) {
							packageImage.sprite = item;
							break;
						}
					}
				}

				if (packageImage.sprite == null) {
					ImageUtil.SetSprite (packageImage, ItemManager.instance.GetItem (result.itemId).spriteName);
				}
				shake.curPackageId = result.itemId;
				m_model.hide ();
			} else {
				packageImage.gameObject.SetActive (false);
				m_model.init (result.itemId);
				bool isForLevelEndNotSee = DataController.instance.isForcePushOnLevelEnd ();
				// This also needs a non-empty first dialog string, and indexing PushDialogStrings
				// at 0 throws if the array is empty.
				if (DataController.instance.isForcePushOnLevelEnd () && fullScreenPush && !isPreparingPush && !string.IsNullOrEmpty (result.PushDialogStrings [0]) && FullScreenPushTimeLimit > 0) {
					FullScreenPushTimeLimit --;
					isPreparingPush = true;
					Invoke ("ShowPushDialog", FullScreenPackagePushDelay);
				}
			}
		}
	}

	void ShowFunctionPush ()
	{
		RoleDialogUI_PushUI.ShowRoleDialog (result.PushToUIStrings, () => {
			// Clearing the saved flag makes this function push appear only once for the current
			// PushPackageGift value.
			isPushFunctionUI = false;
			isPreparingPush = false;
		});
	}

	public void ShowPushDialog ()
	{
		isPreparingPush = false;
		PushDialogUI.ShowPushDialog (result);
	}

	public void ShowPackagePush ()
	{
		isPreparingPush = false;
		OnBuyButtonClicked ();
	}

	public void OnBuyButtonClicked ()
	{
		// Clicks are ignored while a delayed push is pending; ShowPackagePush clears the flag
		// before calling in, so its own call goes through.
		if (isPreparingPush) {
			return;
		}

		AldeniaManager.instance.logSender.SendPageLog (false, PushUIName, "推送购买按钮", "");
		if (result.isPackageGift) {
			// The package image's position is passed in viewport coordinates of the canvas camera.
			PackagePushUI.showPackagePushUI (result,canvas.worldCamera.WorldToViewportPoint(packageImage.transform.position), PushPage);
		}
		else GameHelper.dealPay (result.payData, default(DealReason), PushPage, () => {
			if (LevelSuccessUI.instance != null && LevelSuccessUI.instance.gameObject.activeInHierarchy)
			{
				LevelSuccessUI.instance.ResetClosePos();
			}
			
			if (LevelFailedUI.instance != null && LevelFailedUI.instance.gameObject.activeInHierarchy)
			{
				LevelFailedUI.instance.ResetClosePos();
			}
			gameObject.SetActive (false);
		});
	}

	public void OnFullScreenPushClosed (int itemID, bool isBuy)
	{
		// Hides this component only when the closed full-screen push bought this component's item.
		if (isBuy && itemID == result.itemId) {
			gameObject.SetActive (false);
		}
	}

	public void OnEnable ()
	{
		PushManager.PackagePushClosedEvent.AddListener (OnFullScreenPushClosed);
		payButton.onClick.AddListener (OnBuyButtonClicked);
	}

	public void OnDisable ()
	{
		PushManager.PackagePushClosedEvent.RemoveListener (OnFullScreenPushClosed);
		payButton.onClick.RemoveListener (OnBuyButtonClicked);
	}

	public bool isPushFunctionUI {
		// Stored under the fixed prefix plus the current PushPackageGift value, and reads as 1
		// (true) when nothing is saved.
		get { return PlayerUtils.GetInt ("PushFunctionUI" + GameDataManager.getVali (G_DataType.PushPackageGift), 1) == 1; }
		set { PlayerUtils.Save ("PushFunctionUI" + GameDataManager.getVali (G_DataType.PushPackageGift), value ? 1 : 0); }
	}
}
