/*
 * Runs a level-select panel. On enable it finds the highest unlocked level, either from the field
 * or from an item count, and picks the chapter whose range holds it. It shows only that chapter's
 * map and adds button listeners, which are removed again on disable. Start hides the egg model,
 * scrolls to the next level (capped at 30) and runs the purchase push, activity button and
 * promotion button checks. Chapter paging tweens the slider off-screen, swaps the chapter with
 * wraparound and tweens it back, and most click handlers do nothing while either lock flag is set.
 * Static helpers store pending shop item ids as one underscore-joined string through PlayerUtils.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Howin;

using System.Collections.Generic;
using DG.Tweening;

using System.Collections;
using ValbeVo;

public class LevelChooseUI : IptvPanel {
  /// <summary>
  /// When non-empty, closing the panel opens "currentUI/" plus this value instead of RoleUI.
  /// OnDestroy resets it to empty.
  /// </summary>
  static public string FromPage = "";    

  public Button CloseButton;
  public LevelUIItem[] LevelButtons;
  public GameObject[] LevelChapters;
  public Button ButtonLeft;
  public Button ButtonRight;
  public RectTransform SliderArea;
  /// <summary>
  /// -1 means not yet resolved, so initData reads it from the BEAR_CURRENT_LEVEL item count.
  /// OnDestroy sets it back to -1.
  /// </summary>
  public int UnlockedMaxLevel = -1;
  public Material GrayMateral;
  public Button DailyPushTriggleButton;

  [HideInInspector]
  public int currentChapter = 0;
  public AnimationCurve curve;
  public float time;
  public RectTransform CollectedStarsPosition;
  public GameObject MovingStarPrefab;

  public GameObject MovingItemPrefab;
  public RectTransform ShopItemTargetPosition;

  public RectTransform MovingItemStartPosition;
  private List<GameObject> MovingObjs = null;

  private bool isLockForLottery = false;
  public bool isLockForSavepartner = false;

  public GameObject latestLevelMark;
  public Vector3 latestLevelMarkOffset;
  public GameObject HighLightItemsIconPrefab;
  public Vector3 HighLightedItemIconOffset;
  public float HighLightScaleStrength = 1.5f;

  /// <summary>
  /// Upper level bounds per chapter, compared in array order by initData. The last entry also caps
  /// the level used to choose a chapter.
  /// </summary>
  public int[] maxLevelInChapters;
  public static List<int> HightLightCollectItems = null;

  public static bool isPush = false;
  /// <summary>
  /// TryPush decrements this on each consumed push and stops once it drops below zero. Starting
  /// from 2, the first two pushes show and the third does nothing, for as long as the static value
  /// lives.
  /// </summary>
  public static int pushLimitTime = 2;

  [HowinInspectorBoxStart(true)]
  [HowinInspectorLabel("定位关卡ID")]
  [Header("关卡定位测试")]
  public int targetLevelid = 10;
  [HowinInspectorBoxEnd]
  [HowinInspectorButton("滑动到关卡", "Debug_ResetPosFun")]
  public bool Debug_ResetPos = false;

  public static LevelChooseUI instance;

  /// 剧情蛋model的脚本
  public UIModelHelper uModel;

  /// UI消息的预制体
  public GameObject eggHint;
  /// 当前关的boss碗
  public GameObject[] objBossPrefabs;
  public string strBossPrefabPath;

  public GameObject waterTeXiao;
  int _showStarCount = 0;
  Sequence sliderTween;

  int AddedStarCount = 0;

  public GameObject objAcitvityBtn = null;
  public List<GameObject> objWuguis;
  public PromotionBtns promotionBtns;
  public Vector3 waterTeXiaoOffset;
  public void Awake()
  {
    // Static access point; the most recently awakened panel replaces any earlier one.
    instance = this;
  }


  Tweener mTween;
  Sequence seq;

  public ScrollRect mScrollView;

  private int m_ShowPetID = -1;
  /// <summary>
  /// Example with maxLevelInChapters {20,40,60} and UnlockedMaxLevel 25: MaxLevelid = min(25, 59) =
  /// 25, and 26 &gt; 20 sets chapter 1, then 26 &gt; 40 fails and the loop breaks. With
  /// UnlockedMaxLevel 100, MaxLevelid is 59 and the chapter stops at 2, so the index cannot pass
  /// the last chapter.
  /// </summary>
  private void initData() {
    isLockForLottery = false;
    isLockForSavepartner = false;

    LevelStepManager.instance.RefreshData();
    int MaxLevelid = 0;
    if(UnlockedMaxLevel == -1 )
    {
        UnlockedMaxLevel = ItemManager.instance.GetItem(ItemID.BEAR_CURRENT_LEVEL).Count;
    }

    // The level is capped at the last chapter's bound minus one, so the comparison below never
    // moves past the final chapter.
    MaxLevelid = Mathf.Min(UnlockedMaxLevel,maxLevelInChapters[maxLevelInChapters.Length - 1]-1);

    for (int i = 0; i < maxLevelInChapters.Length; ++i) {
      if (MaxLevelid+1 > maxLevelInChapters[i]) {
        currentChapter = i + 1;
      } else {
        break;
      }
    }

    ShowMap(currentChapter);
  }

  public void Start()
  {
    Init();
  }
  /// <summary>
  /// Unity runs OnEnable before Start, so currentChapter and UnlockedMaxLevel are already set by
  /// initData when this runs.
  /// </summary>
  private void Init() {

    if(!isLockForSavepartner)
    {  SmallChargeManager.instance.IsShowSmallPushUIByPos(3);
        DoublePushManager.instance.IsShowPushUIByPos(3);
    }
    ShowEggModel(currentChapter);
    // Targets the level after the highest unlocked one, capped at 30. Example: UnlockedMaxLevel 12
    // scrolls to level 13.
    ResetPos(Mathf.Min(UnlockedMaxLevel+1,30));
    TryPush();
    
    StartCoroutine(ShowDelayModeTipDialog());
    CheckActivityBtn();
    CheckWuGuiBtn();

  }

  /// <summary>
  /// Consumes the static isPush flag. It shows at most one package: the first id whose check passes
  /// in the chain 132, 122, 131, 123, 130.
  /// </summary>
  static void TryPush(){
    if(isPush){
      isPush = false;
      pushLimitTime--;
      if(pushLimitTime < 0)
        return;
      if(ItemManager.instance.GetItem(132).Count <= 0 &&
         PaymentManager.instance.getChargeCount() <= 0 && GameDataManager.getCurrentChannel() != GameChannel.Channel_Tencent )
        PackagePushUI.showPackagePushUI(132, Vector3.one*0.5f, PayPosCustom.PosBackFromLevel, false, null);
      else if(!RoleManager.instance.isAllRoleGot())
        PackagePushUI.showPackagePushUI(122, Vector3.one*0.5f, PayPosCustom.PosBackFromLevel, false, null);
      else if(!WeaponManager.instance.isAllWeaponGot())
        PackagePushUI.showPackagePushUI(131, Vector3.one*0.5f, PayPosCustom.PosBackFromLevel, false, null);
      else if(! PetManager.instance.IsAllPetGot())
        PackagePushUI.showPackagePushUI(123, Vector3.one*0.5f, PayPosCustom.PosBackFromLevel, false, null);
      else if(!RiderManager.instance.isAllRiderGot())
        PackagePushUI.showPackagePushUI(130, Vector3.one*0.5f, PayPosCustom.PosBackFromLevel, false, null);
    }
  }

  //显示模式提示信息
  IEnumerator ShowDelayModeTipDialog() {
    // A 0.1 second wait in scaled time before the mode tip is shown.
    yield return new WaitForSeconds(.1f);
    ModeTipDialog.ShowModeTipDialog();
  }

  /// <summary>
  /// Spawns one icon per item id, 0.3 s apart. Each icon flies to ShopItemTargetPosition, fades
  /// over 0.5 s and destroys itself. The stored list is cleared once all icons are launched, and
  /// MovingObjs lets OnDisable destroy icons still in flight.
  /// </summary>
  IEnumerator StartMovingItems(RectTransform startMovingPosition, List<int> items) {
    if (MovingObjs == null) {
      MovingObjs = new List<GameObject>();
    }

    for (int i = 0; i < items.Count; ++i) {//取道具
      GameObject MovingItem = GameObject.Instantiate(MovingItemPrefab);
      MovingObjs.Add(MovingItem);
      Transform MovingItemTrans = MovingItem.transform;
      ImageUtil.SetSprite(MovingItemTrans.GetComponent<Image>(), ItemManager.instance.GetItem(items[i]).spriteName);
      // The icon is parented under this panel and its local scale is reset to one after
      // reparenting.
      MovingItemTrans.parent = transform;
      MovingItemTrans.localScale = Vector3.one;
      StartCoroutine(MoveShopItemAni(MovingItemTrans, startMovingPosition.position, .0f, delegate(){
        MovingItemTrans.GetComponent<Image>().DOFade(0f, .5f).OnComplete(delegate() {
          Destroy(MovingItem);
        });
      }));
      yield return new WaitForSeconds(0.3f);
    }
    ClearToPlayShopItems();
  }

  /// <summary>
  /// Moves along the curve from p1 toward ShopItemTargetPosition, adding deltaTime to curTime each
  /// frame and evaluating the curve at curTime / time. If time is zero or less, the loop is skipped
  /// and the callback runs at once.
  /// </summary>
  IEnumerator MoveShopItemAni(Transform trans, Vector3 p1, float curTime, TweenCallback callback) {
    trans.position = p1;
    while (curTime < time) {
      curTime += Time.deltaTime;
      trans.position = Vector3.Lerp(p1, ShopItemTargetPosition.position, curve.Evaluate(curTime / time));
      yield return null;
    }
    callback();
  }
  //引导刷新
  void RefreshFinger(){
    if(IptvManager.Instance != null){
        // Example: with UnlockedMaxLevel 5 and 50 levels, the default focused button index becomes
        // 5. Negative values clamp to 0, and values past the end clamp to LevelCount - 1.
        defaultButtonIndex = Mathf.Clamp(UnlockedMaxLevel, 0,DataController.instance.LevelCount-1);
        IptvManager .Instance.RefreshButtonID();
    }
  }
  private void ShowMap(int ChapterIndex) {

    // The star count is cached before the chapter switch. The latest-level mark is hidden here
    // until ShowLatestMark places it again.
    _showStarCount = ModelLevelChapter.instance.getChapterStarCount(ChapterIndex);

    latestLevelMark.SetActive(false);
    currentChapter = ChapterIndex;

    for (int i = 0; i < LevelChapters.Length; ++i) {
      GameObject obj = LevelChapters[i];
      // Exactly the chosen chapter is activated. Others are deactivated only if they are currently
      // active in the hierarchy.
      if (i == ChapterIndex) {
        obj.SetActive(true);
      } else {
        if(obj.activeInHierarchy){
          obj.SetActive(false);
        }
      }
    }


  }

  public override void OnEnable() {
    GMGSDKAssist.AndroidPlayVideo(6,0,0,null);
    base.OnEnable();
    MusicManager.instance.StopUIAudio();
    // initData must run before the listeners are added so the chapter map is already correct.
    // Listeners are added on each enable and removed in OnDisable, so they do not pile up.
    initData();

    (CloseButton.onClick).AddListener(OnCloseButtonClicked);
    (ButtonLeft.onClick).AddListener(OnButtonLeftClicked);
    (ButtonRight.onClick).AddListener(OnButtonRightClicked);
    (DailyPushTriggleButton.onClick).AddListener(OnPushTriggleButtonClick);
    DailyPushTriggleButton.gameObject.SetActive(false);
  }


  //显示小广告
  IEnumerator StartShowSmallPackage()
  {
      // Yielding a plain value waits one frame before showing the small package UI.
      yield return 1;
    SmallChargeUI.Show(3);
  }

  IEnumerator StartPushPackageUI(int id)
  {
      yield return 1;
      PackagePushUI.showPackagePushUI(id, Vector3.zero,PayPosCustom.PosBackFromLevel, false, null);
  }

  [ContextMenu("填写各关卡ID")]
  void FFFillLevelsIDs() {
    LevelUIItem[] levels = GameObject.FindObjectsOfType<LevelUIItem>();
    for (int i = 0; i < levels.Length; ++i) {
      levels[i].LevelIndex = levels.Length - i;
    }
    Debug.Log("自动填写关卡===>共" + levels.Length + "关");
  }

  [ContextMenu("反向顺序填写各关卡ID")]
  void FFFillLevelsIDs2() {
    LevelUIItem[] levels = GameObject.FindObjectsOfType<LevelUIItem>();
    for (int i = 0; i < levels.Length; ++i) {
      levels[i].LevelIndex = i + 1;
    }
    Debug.LogWarning("自动填写关卡===>共" + levels.Length + "关");
  }

  public override void OnDisable() {
    base.OnDisable();
    (CloseButton.onClick).RemoveListener(OnCloseButtonClicked);
    (ButtonLeft.onClick).RemoveListener(OnButtonLeftClicked);
    (ButtonRight.onClick).RemoveListener(OnButtonRightClicked);
    (DailyPushTriggleButton.onClick).RemoveListener(OnPushTriggleButtonClick);

    // Destroys moving icons still alive and drops the list, so StartMovingItems or StartMovingAni
    // builds a new one next time.
    if (MovingObjs != null) {
      foreach (GameObject o in MovingObjs) {
        if (o != null) {
          Destroy(o);
        }
        MovingObjs = null;
      }
    }
    _showStarCount = ModelLevelChapter.instance.getChapterStarCount(currentChapter);
  }

  override public void Cancel(){
    // Cancel closes through the close button path, so the lock flags also block it.
    base.Cancel();
    OnClose();
  }

  public void OnDestroy()
  {
    // Clears the static state so a later panel instance starts with defaults.
    HightLightCollectItems = null;
    FromPage = "";
    UnlockedMaxLevel = -1;
  }

  public void OnCloseButtonClicked() {
    if (isLockForLottery || isLockForSavepartner) {
      return;
    }
    if (FromPage != "") {
      UIManager.instance.HidePanel(UIPanelNames.LevelChooseUI);
      UIManager.instance.ShowPanel("currentUI/" + FromPage, UIPanelLayer.LAYER_POPUP);
    } else {
      RoleUI.isFromMainMenu = true;
      UIManager.instance.ShowPanel(UIPanelNames.RoleUI, UIPanelLayer.LAYER_POPUP);
      UIManager.instance.HidePanel(UIPanelNames.LevelChooseUI);
    }
  }

  public void OnLevelButtonsClicked(int LevelId) {
    // The level id is stored both for the detail UI and in the level manager, because loadLevel
    // later reads CurLevelID.
    LevelDetailUI.ShowLevelId = LevelId;
    ModelLevelManager.instance.CurLevelID = LevelId;

    // The scene only loads when the push UI reports a true result.
    PushShowUI.Show(LevelId, delegate(bool result) {
        if(result)
            loadLevel();
      });
  }

  void loadLevel(){
    // Nothing is hidden or changed unless the loading UI accepts the scene start. The road type
    // comes from the current level's MapType.
    if (LoadingUI.StartLoadScene(LoadingType.LevelMode, "")) {
      LoadingUI.roadType = (RoadType)ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID).MapType;
      UIManager.instance.HidePanel(UIPanelNames.LevelChooseUI, true);
      UIManager.instance.HidePanel(UIPanelNames.PushShowUI);
      DemoSceneManager.instance.IsShowDemoScene(false);
    }
  }

  public void OnButtonLeftClicked() {
    OnSliderPage(true);
  }

  public void OnButtonRightClicked() {
    OnSliderPage(false);
  }

  public void OnSliderPage(bool isLeft) {
     if (isLockForLottery || isLockForSavepartner) {
      return;
    }
    // A click is ignored while the previous page animation is still running.
    if (sliderTween != null && !sliderTween.IsComplete()) {
      return;
    }
    sliderTween = DOTween.Sequence();
    int direction = isLeft ? 1 : -1;//right is -1
    // Example for left: direction is 1. The slider moves to x = 700 in 0.5 s with InBack, jumps to
    // -700, swaps the chapter and returns to 0 with OutBack. SetAutoKill(false) keeps the finished
    // sequence alive so IsComplete can still be queried.
    sliderTween.Append(SliderArea.DOLocalMoveX(direction * 700, .5f).SetEase(Ease.InBack).OnComplete(delegate() {
      SliderArea.localPosition = new Vector3(direction * -700, SliderArea.localPosition.y, 0);
      resetContent(isLeft);
    })).Append(SliderArea.DOLocalMoveX(0, .5f).SetEase(Ease.OutBack)).SetAutoKill(false);
  }

  public void resetContent(bool isLeft) {
    int total = LevelChapters.Length;
    int next = currentChapter;
    if (isLeft) {
      next--;
    } else {
      next++;
    }
    // Chapters wrap around. Example: with 3 chapters, going left from 0 gives -1, which becomes 2,
    // and going right from 2 gives 3, which becomes 0.
    if (next < 0) {
      next = total - 1;
    }
    if (next > (total - 1)) {
      next = 0;
    }
    currentChapter = next;
    ShowMap(currentChapter);
    ShowEggModel(currentChapter);
  }

  private void OnButtonStarRewardClicked() {
    if (isLockForLottery || isLockForSavepartner) {
      return;
    }
    AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "星级奖励按钮", "");
    UIManager.instance.ShowPanel(UIPanelNames.LevelStarRewardUI, UIPanelLayer.LAYER_POPUP);
  }

  public void DealChapterStarCount(ModelLevelMessage message, Vector3 startMovingPosition) {
    // Pending stars are added to the chapter once. Zeroing ToCountInStar keeps a repeated call
    // from counting them again.
    if (message.ToCountInStar > 0) {
      //increase
      ModelLevelChapter.instance.addChapterStarCount(currentChapter, message.ToCountInStar);
      AddedStarCount = message.ToCountInStar;
      message.ToCountInStar = 0; //avoid dealing one star reward multiple times.
      StartCoroutine(StartMovingAni(startMovingPosition, AddedStarCount));
    }
  }

  IEnumerator StartMovingAni(Vector3 startMovingPosition, int starCount) {
    if (MovingObjs == null) {
      MovingObjs = new List<GameObject>();
    }

    // Notifies listeners that the current chapter's star count changed, then ends after one frame.
    GameEventDispatcher.dispatcherEvent(null, new LevelChapterStarCountChangeEvent(currentChapter));
    yield return null;
  }

  /// <summary>
  /// Same curve-driven move as MoveShopItemAni, but aimed at CollectedStarsPosition.
  /// </summary>
  IEnumerator MovStar(Transform trans, Vector3 p1, float curTime, TweenCallback callback) {
    trans.position = p1;
    while (curTime < time) {
      curTime += Time.deltaTime;
      trans.position = Vector3.Lerp(p1, CollectedStarsPosition.position, curve.Evaluate(curTime / time));
      yield return null;
    }
    callback();
  }

  private void OnClose() {
    OnCloseButtonClicked();
  }

  public void onShopModeButtonClicked() {
     if (isLockForLottery || isLockForSavepartner) {
      return;
    }
    AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "小卖部模式按钮", "");
    ChangeToUI(UIPanelNames.ShopModeUI);
  }

  public void OnRoleStrengthenButtonClick() {
    if (isLockForLottery || isLockForSavepartner) {
      return;
    }
    Item equip = ItemManager.instance.GetItem(RoleManager.instance.curRoleID);
    AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "人物强化按钮", equip.name);
    UIManager.instance.ShowPanel(UIPanelNames.RoleStrengthUI, UIPanelLayer.LAYER_NOLOCK);
  }

  private void CheckWuGuiBtn(){
    // On iOS the promotion buttons are set up only after the WuGui button has been clicked once.
    // Elsewhere a negative RandomPush result hides every WuGui object and initializes its
    // PromotionBtn; otherwise all of them are shown.
    if(DataController.Is_IOS){
          if(PlayerUtils.GetInt("NumOfClickWuGui", 0) > 0){
            promotionBtns.Init();
          }
    }else{
      if (PackageManager.instance != null) {
        int id = PackageManager.instance.RandomPush();
        if(id < 0){
           int count = objWuguis.Count;
            for (int i = 0; i < count; ++i) {
                //判断是否存在促销礼包id = -1
                //不存在将狗蛋转成促销按钮显示
              objWuguis[i].SetActive(false);
              objWuguis[i].gameObject.GetComponent<PromotionBtn>().Init();
              }
              return;
        }

        int count2 = objWuguis.Count;
        for (int i = 0; i < count2; ++i) {
          objWuguis[i].SetActive(true);
        }
      }
    }
  }

  public void OnClickWuGui(){
    // The first click saves the click count, sets up promotions and offers 500 gold. The gold is
    // added when the dialog callback runs, whatever its result. Later clicks open a promotion if
    // one exists, or else a random gift.
    if(PlayerUtils.GetInt("NumOfClickWuGui", 0) == 0){
      promotionBtns.Init();
                
            PlayerUtils.Save("NumOfClickWuGui", 1);
            GameHelper.ShowDialogPanel(UIManager.instance,"恭喜获得500金币！",delegate(bool result) {
              if(result){
                UIManager.instance.showAlertTip("已领取！");
              }
                 ItemManager.instance.AddItem(ItemID.ITEM_GOLD, 500);
            } ,false,-2,"领取",-1);
      return;
    }
    if(promotionBtns.hasPromotion){
        promotionBtns.OnBtnClick();
        return;
    }
    OnClickRandomGift();
  }
  public void OnClickRandomGift() {
    AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "礼包推送按钮", "");
    if (PackageManager.instance != null) {
      int id = PackageManager.instance.RandomPush();
      // A negative id other than -100 returns here; -100 reaches the PushMechaBear branch below.
      if(id < 0 && id != (int)AssignItem.MechaBear){
          return;
      }
      if(id == (int)AssignItem.MechaBear){
          PushMechaBear.Show((bool result)=>{
            if(result){
              CheckActivityBtn();
              CheckWuGuiBtn();
            }
          });
          return;
      }
                                                                  // The popup starts from the activity button's
                                                                  // viewport position. On success, both button checks
                                                                  // run again to refresh their visibility.
                                                                  Vector3 pos = UIHelpGetCanvas.GetCanvas().worldCamera.WorldToViewportPoint(objAcitvityBtn.transform.position);
                                                                  PayPosCustom payPos = PayPosCustom.PosRushTimeLimitGift5008;
                                                                  bool isAnimation = true;
                                                                      PackagePushUI.showPackagePushUI(id, pos, payPos, isAnimation, delegate(bool result) {
                                                                          if(result){
                                                                            CheckActivityBtn();
                                                                            CheckWuGuiBtn();
                                                                          }
                                                                      });
    }
  }

  private void CheckActivityBtn(){
    // Skipped on IPTV. Elsewhere the activity button shows only when RandomPush returns an id of
    // zero or more.
    if (DataController.is_IPTV) {
        return;
    }
    if (PackageManager.instance != null) {
      int id = PackageManager.instance.RandomPush();
      if(id < 0){
        objAcitvityBtn.SetActive(false);
      }else{
        objAcitvityBtn.SetActive(true);
      }
    }
  }

  public void onLotteryButtonClicked() {
    // Only the save-partner lock blocks this button; the lottery lock does not.
    if (isLockForSavepartner) {
      return;
    }
    AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "辛运大冒险按钮", "");
    BigWheelUI.ShowUI();
  }

  private void ChangeToUI(string panelName) {
    UIManager.instance.HidePanel(UIPanelNames.LevelChooseUI);
    UIManager.instance.ShowPanel(panelName, UIPanelLayer.LAYER_POPUP);
  }

  public void ShowLatestMark(ModelLevelMessage message, Vector3 pos) {
    // The mark shows only for levels with a negative bossModelId. The mark and the water effect
    // are both placed at pos plus their own offsets.
    if (message.bossModelId < 0) {
      latestLevelMark.SetActive(true);
    } else {
      latestLevelMark.SetActive(false);
    }
    latestLevelMark.transform.position = pos + latestLevelMarkOffset;

    waterTeXiao.transform.position = pos + waterTeXiaoOffset;
  }

  public void OnPushTriggleButtonClick() {
    // The first time, this grants one diamond. After that it offers package 122 from the button's
    // viewport point while item 122 is unowned and the role check fails, and otherwise reports it
    // as bought. It needs a Canvas component on this object.
    if (DataController.instance.IsFirstGetDiamond) {
      ItemManager.instance.AddItem(ItemID.Diamond, 1);
      UIManager.instance.showAlertTip("恭喜获得钻石 x1 ");
    } else {
      Canvas canvas = this.transform.GetComponent<Canvas>();
      if(ItemManager.instance.GetItem(122).Count <= 0 &&
         !RoleManager.instance.IsAllRoleGogInRolePackage())
        PackagePushUI.showPackagePushUI(122, canvas.worldCamera.WorldToViewportPoint(DailyPushTriggleButton.transform.position),PayPosCustom.PosBackFromLevel, false, null);
      else{
        UIManager.instance.showAlertTip("已购买");
      }
        
    }

  }

  /// 调用重置剧情蛋的方法
  public void ShowEggModel(int chapterIndex = 0) {

    // Stops any running hint sequence and hides the egg model.
    if(seq != null)
    {
        seq.Kill();
        seq = null;
    }
    uModel.gameObject.SetActive(false);
  }

  IEnumerator DoloopAni()
  {

    // Waits for the previous sequence's full length plus 3 s, so seq must be non-null when this
    // starts.
    yield return new WaitForSeconds(seq.Duration(true)+3);

    seq = DOTween.Sequence();


    // Both hint tweens use unscaled time. They open the hint's X scale after 0.5 s and close it
    // again after 3 s.
    Tweener tw = eggHint.transform.DOScaleX(1, 0.2f).SetDelay(0.5f).SetUpdate(true).OnComplete(()=>{});
    seq.Append(tw);

    tw = eggHint.transform.DOScaleX(0, 0.2f).SetDelay(3f).SetUpdate(true);
    seq.Append(tw);

    // Starts itself again, so the hint keeps looping until the coroutine is stopped.
    StartCoroutine(DoloopAni());

  }

  public static List<int> getToPlayShopItems() {
     List<int> list = new List<int>();

    // "-1" is the empty marker. Example: "3_7" gives [3, 7], while "-1" gives an empty list.
    // int.Parse throws on any part that is not an integer.
    string oldstring = PlayerUtils.GetString("toaddshopitems", "-1");
    string[] str = oldstring.Split('_');

    for (int i = 0; i < str.Length; ++i) {
      list.Add(int.Parse(str[i]));
    }
    //if only one item and the item is -1
    if (list.Count == 1 && list[0] == -1) {
      return new List<int>();
    }

    return list;
  }

  public static void addToPlayShopItems(int itemID) {
    List<int> list = getToPlayShopItems();

    // A duplicate id is not added twice.
    bool flag = true;
    for (int i = 0; i < list.Count; ++i) {
      if (list[i] == itemID) {
        flag = false;
        break;
      }
    }

    if (flag) {
      list.Add(itemID);
    }

    // list[0] exists here: either the stored list already had items, or the new id was just added.
    // Example: stored "-1" plus id 5 saves "5", and adding 9 then saves "5_9".
    string savestring = list[0].ToString();

    for (int i = 1; i < list.Count; ++i) {
      savestring += "_" + list[i].ToString();
    }
    PlayerUtils.Save("toaddshopitems", savestring);
  }

  public static void ClearToPlayShopItems() {
    // Writes the "-1" marker that getToPlayShopItems reads as an empty list.
    PlayerUtils.Save("toaddshopitems", "-1");
  }

  public Vector2 GetTargetPos(int levelid)
  {
    // The last LevelUIItem whose LevelIndex matches sets the distance, which is 0 when nothing
    // matches. Example: item y 1500 and panel height 1000 give 1000. With content height 3000 that
    // stays inside [0, 2000], so the target y is -1000 and x is kept.
    LevelUIItem[] levels = GameObject.FindObjectsOfType<LevelUIItem>();
    float distance = 0;
    foreach (LevelUIItem item in levels)
    {
      if (item.LevelIndex == levelid)
      {
        distance = item.transform.GetComponent<RectTransform>().anchoredPosition.y -transform.GetComponent<RectTransform>().rect.height * 0.5f;
        distance = Mathf.Clamp(distance,0,mScrollView.content.sizeDelta.y - transform.GetComponent<RectTransform>().rect.height);
      }
    }
    Vector2 TargetPos = new Vector2(mScrollView.content.anchoredPosition.x, -distance);
    return TargetPos;
  }
  /// <summary>
  /// 重置单当前默认头像位置
  /// </summary>
  public void ResetPos(int level)
  {
    Vector2 TargetPos = GetTargetPos(level);
    // Tweens the content position over 0.8 s, then refreshes the focused button.
    DOTween.To(() => mScrollView.content.anchoredPosition, x => mScrollView.content.anchoredPosition = x, TargetPos, .8f)
        .OnComplete(()=>{
            RefreshFinger();
         });
  }
  public void Debug_ResetPosFun(){
    // Inspector button action that scrolls to the level set in targetLevelid.
    ResetPos(targetLevelid);
  }

  public void OnClickPushRole()
  {
    AldeniaManager.instance.logSender.SendPageLog(false, "选关界面", "角色按钮", "");
    PushRoleUpgradeUI.Show();
  }
  public void OnClickPushPet()
  {
    AldeniaManager.instance.logSender.SendPageLog(false, "选关界面", "宠物按钮", "");
    // When all pets are owned, it draws random pet ids until one has a model. Otherwise it asks
    // the manager for an unlocked pet that has a model. A result of -1 logs an error and shows
    // nothing.
    if (PetManager.instance.IsAllPetGot())
    {
      int count = PetManager.instance.PetCount;
      do
      {
        m_ShowPetID = (int)ItemIDCustom.Pet + UnityEngine.Random.Range(0, count);
      }
      while (!PetManager.instance.IsPetHasModel(m_ShowPetID));
    }
    else
      m_ShowPetID = PetManager.instance.GetRandomUnlockPetAndHasModel();
    if (m_ShowPetID == -1){
        Debug.LogError("wrong");
        return;
    }

    SkillMessageShowUI.Show(m_ShowPetID, SkillShowType.PET);
  }

  public void OnClickHitMonster()
  {
    AldeniaManager.instance.logSender.SendPageLog(false, "选关界面", "打怪兽按钮", "");
    HitMonsterUI.Show();
  }
}
