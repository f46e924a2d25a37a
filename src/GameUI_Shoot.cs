/*
 * Runs the shooting HUD. A coroutine waits for the named ShootInputManager, registers this object
 * as its lock-on UI and subscribes to its can-fire changes; until then Update only refreshes the
 * progress bar. Enemy hits fill a crazy-progress value kept separately for each shooting mode.
 * Once the slider is full, StartCrazyMode doubles damage and fire rate, and Update drains the bar
 * over CrazyModeTime_sec before restoring them. Update also moves the aim marker and one marker
 * per locked enemy to their canvas positions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/*射击部分GameUI管理器
 */
public class GameUI_Shoot : MonoBehaviour,IShootLockEnemy {
	/// <summary>
	/// 准心图片
	/// </summary>
	public RectTransform ShootFocus;
	/// <summary>
	/// 射击疯狂点图片
	/// </summary>
	public Slider ShootCrazyProgress;

	/// <summary>
	/// 从按钮group中选2个切换模式的按钮
	/// </summary>
	public Button[] ShootModeButtonList;

	/// <summary>
	/// 疯狂模式_文字特效
	/// </summary>
	public Image CrazyTextImage;

	/// <summary>
	/// UI组_锁定怪物list
	/// </summary>
	public RectTransform LockEnemyUIItemPrefabParent;
	/// <summary>
	/// UI_锁定怪物prefab
	/// </summary>
	public RectTransform LockEnemyUIItemPrefab;
	


	public CombEffect comb;
    public Image HitFlash;
    /// <summary>
    /// 显示目标得分_图标
    /// </summary>
	public Image LevelTargetImage;
    /// <summary>
    /// 显示目标得分_文字
    /// </summary>
    public Text LevelTargetText;
    /// <summary>
    /// 显示得分文字
    /// </summary>
    public Text GetTargetPointText;
    /// <summary>
    /// 最小得分
    /// </summary>
    float MinTargetPoint;
    /// <summary>
    /// 疯狂时间倒计时特效
    /// </summary>
    public GameObject CrazyPartical;

    public string playerInputName;
     
	public GameObject BossWeakPointPrefab;

	//Player的输入信息
	[HideInInspector]
	public ShootInputManager playerShootInputManager;

	public Color[] FocusColor;//0是普通色，1是疯狂色

	/// <summary>
	/// 射击模式切换后长按增幅完成时间(秒)
	/// </summary>
	public float CrazyModeTime_sec=10;
	/// <summary>
	/// 设置增加疯狂进度值_每次击中
	/// </summary>
	public float AddCrazyProgressEachHit = 0.1f;

	//------------------各射击模式下的当前增幅条进度 Start_用字典_模拟Unity自带数据传值(Dic)----------------
	Dictionary<int,float> CrazyProgressValues = new Dictionary<int,float>();
	//------------------End----Unity自带数据传值(Dic)----------------
	
	List<LockListItem> LockList = new List<LockListItem> ();
	
	float curCrazyModeTime;
	bool isCrazyMode = false;
	/// <summary>
	/// The shooting mode is stored as an int, used as the key into CrazyProgressValues and cast to
	/// ShootInputManager.ShootMode; mode 3 hides the aim marker.
	/// </summary>
	public int curShootMode = 2;

	/// <summary>
	/// This shot point offset is captured from the input manager and restored whenever a mode other
	/// than 3 is chosen.
	/// </summary>
	Vector2 offset;
	public void Awake(){
		StartCoroutine (TryGetPlayerInputManager ());
	}
	public void InitLevelTarget(ModelLevelMessage levelMessage) {
        int[] starCondition = levelMessage.getStarCondition();
        bool isComplete = starCondition[2] >= starCondition[0];
        ImageUtil.SetSprite(LevelTargetImage, levelMessage.iconSpriteName);
        LevelTargetText.text = levelMessage.shortTargetDescription;
    }

	IEnumerator TryGetPlayerInputManager(){
		while (this.playerShootInputManager == null) {
			this.playerShootInputManager = ZalviViaManager.getInputManager (playerInputName);
			if(this.playerShootInputManager!=null){
				this.playerShootInputManager.lockEnemyUIInf = this;
				offset = this.playerShootInputManager.ShootPointOffset;
				this.playerShootInputManager.ControledPlayerBulletFactory.LTCanFireStateChangeEvt.AddListener(ShootStateChange);
			}
			else
				yield return null;
		}
	}

	private void ShootStateChange(bool state){
		GameUI.instance.isShowShootUI (state);
		// The skill cooldown panel is hidden while the shoot UI shows, and only for rider ids
		// above zero.
		if(RiderManager.instance.curRiderId>0)
			GameUI.instance.SkillCd.transform.parent.gameObject.SetActive(!state);
	}

	public void Start(){
		ZalviViaManager.instance.EnemyHurtEvent.AddListener (OnEnemyHurt);
        //========获取初始化值======
        ModelLevelMessage levelMessage = ModelLevelManager.instance.getModelLevelMessage();
        int[] starCondition = levelMessage.getStarCondition();
        ImageUtil.SetSprite(LevelTargetImage, levelMessage.iconSpriteName);
        LevelTargetText.text = levelMessage.shortTargetDescription;
        bool showSuperStarTarget = starCondition[2] >= starCondition[0];
        // The target is the third star condition when it is at least the first, otherwise the
        // first: {100, 0, 150} gives 150, and {300, 0, 200} gives 300.
        MinTargetPoint = starCondition[showSuperStarTarget ? 2 : 0];
	}

	public void OnDestroy(){
		if(!(playerShootInputManager==null))
			this.playerShootInputManager.ControledPlayerBulletFactory.LTCanFireStateChangeEvt.RemoveListener (ShootStateChange);
	}

	void OnEnemyHurt(BulletReceiver receiver, BulletInfo info){
		if (!isCrazyMode) {
			// The key must already exist, which UpdateShootCrazyPointProgress ensures on the first
			// Update for this mode. With 0.1 per hit and a slider max of 1, ten hits fill the bar,
			// and the stored value can keep growing past that max.
			CrazyProgressValues[curShootMode]+=AddCrazyProgressEachHit;
		}
		// The combo grows by one only when the hit receiver reports ReceiverActiveState as false.
		if (!receiver.ReceiverActiveState) {
			comb.showNextComb();		
		}

	}


	void Update(){
		UpdateShootCrazyPointProgress ();
		if (playerShootInputManager == null) {
			return;
		} else {
			if (isCrazyMode) {
				
				// Remaining time scales the bar: 4 s left of 10 with a max of 1 shows 0.4, so the
				// bar drains to empty.
				curCrazyModeTime -= Time.deltaTime;
				//疯狂进度条
				CrazyProgressValues[curShootMode]= curCrazyModeTime/CrazyModeTime_sec*ShootCrazyProgress.maxValue;
				// On expiry, the multipliers return to 1 and the aim colour to FocusColor[0]. The
				// stored progress is left at or just below zero, which the slider clamps to its
				// minimum.
				if (curCrazyModeTime <= 0) {
					isCrazyMode = false;
					ChangeFocusColor(FocusColor[0]);
                    CrazyPartical.SetActive(false);
					playerShootInputManager.ControledPlayerBulletFactory.damageMult=1;
					playerShootInputManager.ControledPlayerBulletFactory.shootSpeedMult=1;
				}
			}

			ShootFocus.anchoredPosition3D = playerShootInputManager.ShootPointOnCanvas;
			foreach (LockListItem item in LockList) {
				// Markers of enemies that became null stay at their last position until
				// UnLockEnemy removes them.
				if(item.enemy!=null)
					item.uiitem.anchoredPosition = item.enemy.PosInCanvas;
			}
		}
	}
	/// <summary>
	/// 锁定敌人
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	public void LockEnemy(LockedEnemyItem enemy){
		RectTransform item = Object.Instantiate (LockEnemyUIItemPrefab);
		item.SetParent (LockEnemyUIItemPrefabParent);
		// SetParent keeps the world transform, so the scale is reset to one under the new parent.
		item.localScale = Vector3.one;
		item.anchoredPosition = enemy.PosInCanvas;
		LockList.Add (new LockListItem (enemy,item));
	}

	/// <summary>
	/// 解锁敌人
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	public void UnLockEnemy(LockedEnemyItem enemy){
		foreach (LockListItem item in LockList) {
			if(item.enemy==enemy){
				Object.Destroy(item.uiitem.gameObject);
				// Breaking right after Remove stops the foreach before the enumerator sees the
				// changed list, and only the first matching entry is removed.
				LockList.Remove(item);
				break;
			}
		}
	}

	/// <summary>
	/// 更新准心UI进度条
	/// </summary>
	public void UpdateShootCrazyPointProgress(){
		// Each mode gets its own progress entry, starting at 0 the first time that mode is shown.
		if (!CrazyProgressValues.ContainsKey(curShootMode)) {
			CrazyProgressValues.Add(curShootMode,0);
		}
		ShootCrazyProgress.value = CrazyProgressValues [curShootMode];
	}


	public ShootInputManager.ShootMode DefaultMode{
		get{
			return (ShootInputManager.ShootMode)curShootMode;
		}
		set{
			curShootMode = (int)value;
		}
	}

	public float flashFadeDuration = 0.5f;
	public float flashDelay = 1f;
	bool isPlaying=false;
	/// <summary>
	/// 点击模式按钮
	/// </summary>
	/// <param name="modeIndex">Mode index.</param>
	public void SwitchMode(int modeIndex){
		if (!isCrazyMode) {
			if(curShootMode!=modeIndex){
				curShootMode=modeIndex;
				playerShootInputManager.shootMode = (ShootInputManager.ShootMode)modeIndex;
				ShootFocus.gameObject.SetActive(!(curShootMode==3));
				playerShootInputManager.ShootPointOffset=curShootMode==3?Vector2.zero:offset;
				foreach (Button btn in ShootModeButtonList) {
					// Highlights the button whose GameObject name equals the mode number, for
					// example a button named "3" for mode 3.
					btn.GetComponent<SetModeSelectedEffect>().setEffect(btn.name==modeIndex.ToString());
				}
			}
		}
	}

	/// <summary>
	/// 点击开始疯狂模式按钮
	/// </summary>
	public void StartCrazyMode(){
		// Requires a full bar for the current mode; because the slider clamps, normalizedValue
		// reaches 1 once progress hits maxValue.
		if (ShootCrazyProgress.normalizedValue < 1)
			return;



		isCrazyMode=true;
		ChangeFocusColor (FocusColor [1]);
		if (CrazyTextImage != null) {
			CrazyTextImage.gameObject.SetActive (true);
			CrazyTextImage.GetComponent<PlayTween>().PlayTweenAni();
		}
        CrazyPartical.SetActive(true);
		curCrazyModeTime = CrazyModeTime_sec;

		// Both stay doubled until the countdown in Update ends and sets them back to 1.
		playerShootInputManager.ControledPlayerBulletFactory.damageMult=2f;
		playerShootInputManager.ControledPlayerBulletFactory.shootSpeedMult=2f;
	}

	void ChangeFocusColor(Color color){
		ShootFocus.GetComponent<Image> ().color = color;
	}

	public void TryRefreshTargetPoint(float Point){
        // Point is truncated, so 87.9 shows as 87 against MinTargetPoint.
        if(this.gameObject.activeInHierarchy)
		GetTargetPointText.text = "<color=#F55D3CFF>"+((int)Point) + "</color>/" + "<color=#F09F2FFF>"+MinTargetPoint+"</color>";
    }

	[ContextMenu("被击红屏")]
    public void PlayHitFlash() {
		if (!HitFlash.transform.parent.gameObject.activeInHierarchy) {
			return;		
		}
		// isPlaying blocks overlapping flashes. The image stays for flashDelay and fades to alpha
		// 0 over flashFadeDuration, then it is hidden with its alpha restored to 1 for the next
		// hit.
		if (!isPlaying) {
            HitFlash.gameObject.SetActive(true);
            isPlaying = true;
			HitFlash.DOFade (0, flashFadeDuration).SetDelay (flashDelay).OnComplete(() => {
				isPlaying=false;
				HitFlash.color=new Color(HitFlash.color.r,HitFlash.color.g,HitFlash.color.b,1);
				HitFlash.gameObject.SetActive(false);
			});
        }
    }
}

/// <summary>
/// Pairs a locked enemy with the marker created for it.
/// </summary>
public class LockListItem{
	public LockedEnemyItem enemy;
	public RectTransform uiitem;
	public LockListItem(LockedEnemyItem enemy,RectTransform uiitem){
		this.enemy = enemy;
		this.uiitem = uiitem;
	}
}
