/*
 * Shows a competition panel with its title, the player's own rank and score, a live countdown, a
 * reward image and a ranking list. On enable it asks CompetitionManager for data and passes
 * RefreshInfo as the callback, which stores the data in Cur_Data and fills the panel. A repeating
 * one-second timer then decrements Cur_Data.overTime and redraws the countdown until time runs
 * out. Rank rows are cloned from itemPrefab and kept in itemList, so later refreshes reuse them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CompetitionUI : MonoBehaviour
{
	public CompetitionUI Instance;
	public	RawImage				RewardTex;		//奖励图
	public	Text				CompetitionTitle;	//标题
	public	Text				UserRankText;	//用户排名
	public	Text				UserScoreText;	//用户积分
	public  RectTransform		RankInfoListContent;
	public	RankUserInfoItem	itemPrefab;
	public	Text				CountdownText;	//倒计时
	private const int STATIC_DAY = 24 * 3600;
	private const int STATIC_HOUR = 3600;
	private List<GameObject> itemList = new List<GameObject>();
	private CompetitionData	 Cur_Data;
	/// <summary>
	/// These fields hold the countdown parts from the latest tick and are overwritten every second.
	/// </summary>
	private int tempDay = 0;
	private int tempHour = 0;
	private int tempMin = 0;
	private int tempSec = 0;
	
	public void Awake()
	{
		Instance = this;
	}
	void OnEnable () {
		Debug.Log ("CompetitionEnable------------:");
		CompetitionManager.Instance.getCompetitionData (this.RefreshInfo);
	}
	
	public void RefreshInfo( CompetitionData _data )
	{
		Debug.Log ("RefreshInfo------------:" + _data);
		if (_data == null) {
			return;
		}
		Cur_Data = _data;
		itemPrefab.gameObject.SetActive (true);
		CompetitionTitle.text = Cur_Data.title != null ? Cur_Data.title : "";
		if (Cur_Data.mRankInfo != null) {
			// A score of zero shows the fixed text "999999+" in place of a rank number.
			if (int.Parse (Cur_Data.mRankInfo.score != null ? Cur_Data.mRankInfo.score : "") == 0) {
				UserRankText.text = "999999+";
			} else {
				UserRankText.text = "" + Cur_Data.mRankInfo.rank;
			}
			UserScoreText.text = Cur_Data.mRankInfo.score != null ? Cur_Data.mRankInfo.score : "";
		}
		if (Cur_Data.overTime > 0) {
			// Cancelling first means repeated refreshes keep only one timer decrementing overTime;
			// the zero delay shows the countdown at once.
			CancelInvoke ("updatePerSecond");
			InvokeRepeating ("updatePerSecond", 0, 1);		// 活动倒计时
		}
		if (Cur_Data.imgURL != "") {
			loadAwardImg();					// 加载活动图片
		}
		GameObject item = null;
		int len = Cur_Data.otherRankInfos.Length;
		if (len == 0)
						return;
		// At most 100 rows are built, whatever the list length.
		if (len > 100)
						len = 100;
		//创建排名列表,初始化列表数据
		for (int i = 0; i < len; i++) {
			// Rows are reused by index, and a new clone is made only when the pool is shorter than
			// the list.
			if (itemList.Count > i) {
				itemList[i].GetComponent<RankUserInfoItem> ().RefreshItem (Cur_Data.otherRankInfos [i]);
				itemList[i].gameObject.SetActive(true);
			} else {
				item = GameObject.Instantiate (itemPrefab.gameObject);
				if (item != null) {
					item.SetActive (true);
					item.name = "item_" + (i + 1);
					item.transform.localScale = Vector3.one;
					item.GetComponent<RankUserInfoItem> ().RefreshItem (Cur_Data.otherRankInfos [i]);
					itemList.Add (item);
				}
			}
		}
		//隐藏多余Item
		for (int i = len; i < itemList.Count; i++) {
			itemList[i].gameObject.SetActive(false);
		}
		float itemHeight = ((RectTransform)itemPrefab.transform).sizeDelta.y;
		itemPrefab.gameObject.SetActive (false);
		// The content height is the row count times the prefab's height, so 30 rows of 80 units
		// give 2400.
		RankInfoListContent.sizeDelta = new Vector3 (0, len * itemHeight);
	}
	
	/// 更新活动倒计时
	private void updatePerSecond () 
	{
		// overTime counts the seconds left and is changed on Cur_Data itself.
		Cur_Data.overTime --;
		refreshOverTime ();
	}
	
	//计算活动持续时间
	private void refreshOverTime()
	{
		int overTime = Cur_Data.overTime;
		if ( overTime <= 0 )
		{
			CountdownText.text = "活动已结束";
			CancelInvoke( "updatePerSecond" );
			return;
		}
		
		// With 90061 seconds: 1 day leaves 3661, which is 1 hour and leaves 61, which is 1 minute
		// and 1 second, so the text reads 1天01时01分01秒.
		tempDay = Mathf.CeilToInt( overTime / STATIC_DAY );
		overTime = Mathf.CeilToInt( overTime % STATIC_DAY );
		
		tempHour = Mathf.CeilToInt( overTime / STATIC_HOUR );
		overTime = Mathf.CeilToInt( overTime % STATIC_HOUR );

		tempMin = Mathf.CeilToInt( overTime / 60 );
		overTime = Mathf.CeilToInt( overTime % 60 );

		tempSec = overTime;
		
		CountdownText.text = "" + tempDay + "天" + tempHour.ToString("00") + "时" + tempMin.ToString("00") + "分" + tempSec.ToString("00") + "秒";
	}
	
	//从服务器获取活动图片
	void loadAwardImg()
	{
		// The image loads asynchronously, and OnGetAwardTex assigns it when it arrives.
		FileLoader.instance.loadAsyncImage (Cur_Data.imgURL, this.OnGetAwardTex);
	}
	
	void OnGetAwardTex( Texture tex )
	{
		RewardTex.texture = tex;
	}

	//规则说明按钮事件
	public void OnRuleBtnClick() {
		if (this.Cur_Data == null) {
			return;		
		}
		// Passes an empty string and the current competition's id.
		AldeniaManager.instance.aldeniaSDK.openOldRank ("",this.Cur_Data.id);
	}

	//关闭按钮
	public void OnClose()
	{
		UIManager.instance.HidePanel ("currentUI/CompetitionUI", false);
	}


}
