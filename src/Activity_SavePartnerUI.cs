/*
 * Shows the save-partner activity panel with the current mission's reward items, icon, boss health
 * bar, countdown to the boss leaving, and the number of free challenges left, all read from
 * SavePartnerModeManager and SavePartnerMissionManager. Start resets the mission when CurMission
 * is -1, then calls showDetail to fill everything in. Update refreshes the countdown every frame
 * and calls showDetail again whenever the remaining time is negative. The start button pays the
 * challenge cost before loading the SavePartner scene. The left and right buttons slide SliderArea
 * out and back in with a DOTween sequence.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ValbeVo.FF;

public class Activity_SavePartnerUI : IptvPanel{
	public Button CloseButton;

	public Button ButtonLeft;
	public Button ButtonRight;
	public Button StartButton;
	public ShowItemCount[] TimeLimitedRoleItems;
	public Image MissionIcon;
	public ProgressBar BossBloodProgress;
	public Color FlashColor;
	public float FlashDration;
	public Ease FlaseEase;
	public Text BossLeaveTimeText;
	public Text LeftChallengeTimeText;
	int curMissionid;
	GameObject finger;
	public GameObject StartArea;
	public RectTransform SliderArea;


	/// <summary>
	/// Kept alive with SetAutoKill(false) so OnSliderPage can check IsComplete and ignore clicks
	/// while a slide is still running.
	/// </summary>
	Sequence sliderTween;

	public override void OnEnable()
	{
		base.OnEnable();
		CloseButton.onClick.AddListener(OnCloseButtonClicked);
		StartButton.onClick.AddListener(OnStartButtonClicked);
	}
	public override void OnDisable()
	{
		base.OnDisable();
		CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
		StartButton.onClick.RemoveListener(OnStartButtonClicked);
	}

	public void OnStartButtonClicked(){
		if(finger != null)
			finger.SetActive(false);
		AldeniaManager.instance.logSender.SendPageLog(false,"解救同伴界面", "开始按钮", "");
		// The callback gets whether the cost was paid; on false nothing happens, and the panel is
		// hidden only if StartLoadScene reports that loading began.
		SavePartnerModeManager.payChallengeCost((b)=>{
			if(!b)
				return;
			if( LoadingUI.StartLoadScene(LoadingType.SavePartner, ""))
			{
				UIManager.instance.HidePanel(UIPanelNames.Activity_SavePartnerUI, true);
			}
		});
	}
	
	public void OnCloseButtonClicked(){
	
		UIManager.instance.HidePanel(UIPanelNames.Activity_SavePartnerUI, true);
		UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI, 0);
	}
	public void Start(){

		// A CurMission of -1 triggers resetMission(true, true) before the first display.
		if (SavePartnerModeManager.CurMission == -1) {
			SavePartnerModeManager.resetMission(true,true);
		}
		showDetail();
	}

	void showDetail(){
		// When the unlock animation is pending, both flags are updated and the guide finger is
		// made. It starts hidden at local y -44 under the start button and appears after
		// DelayShowFinger's 0.6 second wait.
		if(LevelStepManager.instance.isDoSavepatnerAniNow){
			LevelStepManager.instance.IsFinishUnlockSavePartnerBtnAni = true;
			LevelStepManager.instance.isDoSavepatnerAniNow = false;
			finger = LevelStepManager.instance.CreateFinger(StartButton.transform);
			finger.SetActive(false);
			finger.transform.localPosition = new Vector3(finger.transform.localPosition.x,-44,0);
			StartCoroutine(DelayShowFinger());
		}
		// Once the boss leave time has passed, resetMission(false, true) runs before the values
		// below are read.
		if (DateTime.Now > SavePartnerModeManager.BossLeaveTime) {
			SavePartnerModeManager.resetMission(false,true);
		}
		curMissionid = SavePartnerModeManager.CurMission;
		// A completed mission shows the next mission's rewards and icon, hides the start area and
		// fills the boss bar.
		if (SavePartnerModeManager.isMissionComplete) {
			curMissionid += 1;
			StartArea.SetActive (false);
		
		} else {
			StartArea.SetActive (true);

			// The count adds one for a VIP who has not used today's free attempt: for example 2
			// left plus an unused VIP attempt shows 3, while a used one or no VIP shows 2.
			LeftChallengeTimeText.text = "剩余免费挑战次数: " + (SavePartnerModeManager.LeftChallengeTime+(VIPManager.HasVip()?(VIPManager.isTodayUsedFreeSavePartner()?0:1):0)).ToString ();
			// With no free challenges left, the cost tip shows the current mission's
			// AddTimePayConfig; otherwise -1 is passed.
			if (SavePartnerModeManager.LeftChallengeTime <= 0)
				StartButton.GetComponent<PayCostTip> ().setPayCost (SavePartnerMissionManager.getMission (SavePartnerModeManager.CurMission).AddTimePayConfig);
			else
				StartButton.GetComponent<PayCostTip> ().setPayCost (-1);
		}
		SavePartnerMission curMission = SavePartnerMissionManager.getMission (curMissionid);
		// RewardItemList must hold at least as many entries as TimeLimitedRoleItems, since index i
		// is read for each slot.
		for (int i = 0; i < TimeLimitedRoleItems.Length; i++) {

			TimeLimitedRoleItems [i].ShowItem (curMission.RewardItemList [i].itemId, 0, curMission.RewardItemList [i].Count, "", false);
			
		}
		ImageUtil.SetSprite (MissionIcon, curMission.MissionIcon);

		BossBloodProgress.MaxValue = curMission.BossMaxBlood;
		BossBloodProgress.CurrentValue = SavePartnerModeManager.isMissionComplete?curMission.BossMaxBlood:SavePartnerModeManager.CurBossLife;
		// The remaining time is truncated to whole seconds before formatting.
		BossLeaveTimeText.text = FFGameHelper.secIntToHourStr ((int)(SavePartnerModeManager.BossLeaveTime - DateTime.Now).TotalSeconds);

		// A damaged boss makes every Image under the fill flash to FlashColor, looping without end
		// (-1) in yoyo fashion.
		if (BossBloodProgress.CurrentValue < BossBloodProgress.MaxValue) {
			Image[] imgs = BossBloodProgress.Fill_Current.GetComponentsInChildren<Image> ();
			foreach (Image f in imgs) {
				f.DOColor (FlashColor, FlashDration).SetEase(FlaseEase).SetLoops(-1,LoopType.Yoyo);
			}
		}
	}


	IEnumerator DelayShowFinger(){
		yield return new WaitForSeconds(0.6f);
		if(finger != null)
			finger.SetActive(true);
	}

	public void Update(){
		double remain = (SavePartnerModeManager.BossLeaveTime - DateTime.Now).TotalSeconds;
		BossLeaveTimeText.text = FFGameHelper.secIntToHourStr ((int)remain);
		// A negative remaining time means the boss has left, so showDetail rebuilds the panel and
		// resets the mission.
		if (remain < 0) {
			showDetail ();
		}
	}

	public void OnButtonLeftClicked()
	{
		OnSliderPage (true);
	}
	
	public void OnButtonRightClicked()
	{
		OnSliderPage (false);
	}

	public void OnSliderPage(bool isLeft)
	{
		if (sliderTween != null && !sliderTween.IsComplete ())
			return;
		sliderTween = DOTween.Sequence ();
		bool direction = isLeft;
		// Left moves the area out to local x +700, jumps it to -700, calls resetContent, then
		// eases back to 0; right mirrors this with the signs swapped.
		sliderTween.Append (SliderArea.DOLocalMoveX ( (direction?1:-1)*700, 0.5f).SetEase(Ease.InBack).OnComplete(()=>{
			SliderArea.position = new Vector3((direction?-1:1)*700,SliderArea.position.y,0);
			resetContent(direction);

		})).Append(SliderArea.DOLocalMoveX ( 0, 0.5f).SetEase(Ease.OutBack)).SetAutoKill (false);
	}

	void resetContent(bool isLeft){
		print ("resetContent");
	}

	

	/// <summary>
	/// Closing from outside the buttons follows the same path as the close button and returns to
	/// LevelChooseUI.
	/// </summary>
	void OnClose()
	{
		OnCloseButtonClicked ();
	}

}
