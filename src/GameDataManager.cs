/*
 * Keeps the game's per-run values in a table of 151 G_Data slots indexed by G_DataType, reached
 * only through static methods. Initialize must run first: it builds the table and maps seven slots
 * to event objects. After that, every setVal or addVal on one of those seven slots dispatches its
 * mapped event through GameEventDispatcher. Writes to Score_Game and Var_Start also raise
 * Score_Highest and Start to the new value. Reset, ResetInGame and resetVal clear slots, and the
 * role, rider, snowboard and pet getters turn a stored value into an index or an id by a fixed
 * offset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// 游戏信息数据
public class GameDataManager
{
	private static G_DataInfo mData;
	/// <summary>
	/// Slot-to-event map filled by registerEvt; only these slots dispatch on write, and the same
	/// event instance is sent every time.
	/// </summary>
	private static Dictionary<G_DataType,GameEvent> events = new Dictionary<G_DataType, GameEvent>();
	/// <summary>
	/// Items spent during a run, keyed by item id as int; filled by addCostItem and emptied by
	/// Reset and ResetInGame.
	/// </summary>
	private static Dictionary<int,Item> costItems = new Dictionary<int, Item>();

	private static long eventFlags = 0;// 用于保证没事件的数据，不会触发GC分配内存

	/// <summary>
	/// These event objects are created once and reused for every dispatch; of their fields, only
	/// mStartGameEvent.curLevelId is refreshed here, by ResetInGame.
	/// </summary>
	private static G_ConsumeEvent mConsumeEVT = new G_ConsumeEvent (0);
	private static G_GameStatusEvent mGameStatusEvt = new G_GameStatusEvent ();
	private static G_HealthEvent mHealthEvt = new G_HealthEvent();
	private static G_CollectionCoinEvent mCollectionCoinEvt = new G_CollectionCoinEvent ();
	private static G_KillNpcEvent mKillNpcEvent = new G_KillNpcEvent();
	private static G_TaskProgressChangeEvent mTaskProgressEvent = new G_TaskProgressChangeEvent();
	private static G_TimeRemainChangeEvent mTimeRemainChangeEvent = new G_TimeRemainChangeEvent();
	private static G_StartGameEvent mStartGameEvent = new G_StartGameEvent(-999);
	
	public static void Initialize()
	{
		// Runs only while mData is null, so later calls do nothing; loadConfig must come before
		// any setVal because setVal indexes mData.data.
		if (mData == null)
		{
			registerEvt();
			loadConfig();
			setVal(G_DataType.Activity_ID, getActivityId());
			// These slots start at -1, which the rider and snowboard getters report as -1, meaning
			// none chosen.
			List<G_DataType> noInitClear = new List<G_DataType>
			{
				G_DataType.Weapon_Id,//武器
				G_DataType.Pet_ID,//宠物
				G_DataType.Rider_ID,
				G_DataType.Snow_Board_Index,//单板
			};
			int count = noInitClear.Count;
			for (int i = 0; i < count; i++) {
				
				setVal (noInitClear[i], -1);
				
			}
			// Writes the slot directly instead of through setVal, so this -9999 placeholder is
			// neither saved through PlayerUtils as the last game level nor dispatched.
			mData.data [ (int)G_DataType.Game_Level ].setVal (-9999);
			CurrentGaming = false;
		}
	}

	/// <summary>
	/// 获取活动id，0：普通活动。1：万圣节。2：圣诞节。
	/// </summary>
	/// <returns>The activity identifier.</returns>
	public static int getActivityId()
	{
		// Picks the activity from the local date: October 31 through November 6 gives
		// Activity_Wanshengji, December 19 through 31 gives Activity_Christmas, and every other
		// day gives Normal; for example November 7 returns Normal.
		int activityId = ActivityIdD.Normal;
		int curMonth = DateTime.Now.Month;
		int curDay = DateTime.Now.Day;
		
		switch (curMonth)
		{
		case 10:
			if(curDay >= 31)
			{
				activityId = ActivityIdD.Activity_Wanshengji;
			}
			break;
		case 11:
			if (curDay <= 6) {
				activityId = ActivityIdD.Activity_Wanshengji;
			}
			break;
		case 12:
			if(curDay>=19 && curDay <= 31)
			{
				activityId = ActivityIdD.Activity_Christmas;
			}
			break;
		}
		
		return activityId;
	}

	private static bool hasEvent(G_DataType type){
		return events.ContainsKey(type);
	}

	/// <summary>
	/// 给予用于开始游戏的数据通知游戏
	/// </summary>
	/// <param name="roleId">Role identifier.</param>
	/// <param name="weaponId">Weapon identifier.</param>
	/// <param name="levelId">Level identifier.</param>
	/// <param name="maxHealth">Max health.</param>
	public static void StartGame(int roleId , int weaponId , int levelId , int maxHealth)
	{
		// Reset runs first so the values written after it survive; Health starts equal to
		// maxHealth, e.g. a maxHealth of 100 leaves both Health and Health_Max at 100.
		Reset();
		setVal (G_DataType.Role_Id, roleId);
		setVal (G_DataType.Weapon_Id, weaponId);
		setVal (G_DataType.Game_Level, levelId);
		setVal (G_DataType.Health_Max, maxHealth);
		setVal (G_DataType.Health, maxHealth);
	}

	public static void Reset(){
		// Clears slots from Var_Start through index 149 with their list entries, then the cost
		// items and DynamicData; no events are dispatched for the cleared values.
		for (G_DataType i = G_DataType.Var_Start; (int)i <= 149; i++) {
			mData.data[(int)i].Reset ();
		}
		costItems.Clear ();
		DynamicData.Clear ();
	}

	/**
	 * 加载游戏数据配置
	 * */
	private static void loadConfig()
	{
		// One slot per G_DataType value from 0 to 150; a larger value cast into any accessor here
		// throws IndexOutOfRangeException.
		int count = 151;
		mData = new G_DataInfo ();
		mData.data = new G_Data[ count ];
		for (int i = 0; i < count; i++) {
			mData.data[ i ] = new G_Data();
		}
	}

	public static void setVal( G_DataType type , int val ){
		mData.data [ (int)type ].setVal ( val );
		// The dispatch comes after the write, so listeners reading the slot see the new value; the
		// sender is null.
		if(hasEvent (type)) GameEventDispatcher.dispatcherEvent (null, events[type]);
		if (type == G_DataType.Game_Level) PlayerUtils.Save ("last_game_level__", val);
		// Score_Game lifts Score_Highest through a recursive setVal, so that slot's own handling
		// also runs; with a highest of 120, a game score of 150 makes the highest 150 while 100
		// leaves it. Var_Start lifts Start the same way.
		switch (type) {
		case G_DataType.Score_Game:
			int lastHighScore = getVali (G_DataType.Score_Highest);
			int Score = getVali (G_DataType.Score_Game);
			if (lastHighScore < Score)
				setVal (G_DataType.Score_Highest, Score);
			break;
		case G_DataType.Var_Start:
			int now = getVali (G_DataType.Start);
			int forward = getVali (G_DataType.Var_Start);
			if (now < forward) {
			    setVal (G_DataType.Start, forward);
			}
			break;
		}
		
	}

	/// <summary>
	/// Same follow-up rules as setVal but adds to the int value; unlike setVal it does not save
	/// Game_Level through PlayerUtils.
	/// </summary>
	public static void addVal( G_DataType type , int val ){
		mData.data [ (int)type ].addVal ( val );
		if(hasEvent (type)) GameEventDispatcher.dispatcherEvent (null, events[type]);
		switch (type) {
		case G_DataType.Score_Game:
			int lastHighScore = getVali (G_DataType.Score_Highest);
			int Score = getVali (G_DataType.Score_Game);
			if(lastHighScore < Score)
				setVal(G_DataType.Score_Highest,Score);
			break;
		case G_DataType.Var_Start:
			int now = getVali (G_DataType.Start);
			int forward = getVali (G_DataType.Var_Start);
			if (now < forward) {
			    setVal (G_DataType.Start, forward);
			}
			break;
		}
		
	}

	/// <summary>
	/// The float overloads write the slot's separate float field and compare through getValf, so
	/// int and float writes to one slot do not see each other.
	/// </summary>
	public static void setVal( G_DataType type , float val ){
		mData.data [ (int)type ].setVal ( val );
		if(hasEvent (type)) GameEventDispatcher.dispatcherEvent (null, events[type]);
		switch (type) {
		case G_DataType.Score_Game:
			float lastHighScore = getValf (G_DataType.Score_Highest);
			float Score = getValf (G_DataType.Score_Game);
			if(lastHighScore < Score)
				setVal(G_DataType.Score_Highest,Score);
			break;
		case G_DataType.Var_Start:
			float now = getValf (G_DataType.Start);
			float forward = getValf (G_DataType.Var_Start);
			if (now < forward) {
			    setVal (G_DataType.Start, forward);
			}
			break;
		}
		
	}

	public static void addVal( G_DataType type , float val ){
		mData.data [ (int)type ].addVal ( val );
		if(hasEvent (type)) GameEventDispatcher.dispatcherEvent (null, events[type]);
		switch (type) {
		case G_DataType.Score_Game:
			float lastHighScore = getValf (G_DataType.Score_Highest);
			float Score = getValf (G_DataType.Score_Game);
			if(lastHighScore < Score)
				setVal(G_DataType.Score_Highest,Score);
			break;
		case G_DataType.Var_Start:
			float now = getValf (G_DataType.Start);
			float forward = getValf (G_DataType.Var_Start);
			if (now < forward) {
			    setVal (G_DataType.Start, forward);
			}
			break;
		}
		
	}

	/// <summary>
	/// Strings are only stored and dispatched, with no score or Start handling.
	/// </summary>
	public static void setVal( G_DataType type , string val ){
		mData.data [ (int)type ].setVal ( val );
		if(hasEvent (type)) GameEventDispatcher.dispatcherEvent (null, events[type]);
	}

	/// <summary>
	/// A non-negative index first grows the slot's list with fresh G_Data until the index fits,
	/// e.g. Count 2 and index 4 adds entries 2, 3 and 4. The main slot then also gets num through
	/// setVal, so it mirrors the last indexed write and fires its event. A negative index writes
	/// only the main slot.
	/// </summary>
	public static void setVal (G_DataType type, int index, int num)
	{
		G_Data data = mData.data [ (int)type ];
		if (index >= 0) {
			if (data.list.Count <= index) {
				int i = data.list.Count;
				while (i <= index) {
					data.list.Add (new G_Data ());
					i++;
				}
			}
			data.list [ index ].setVal (num);
		}
		GameDataManager.setVal (type, num);
	}

	/// <summary>
	/// Like the indexed setVal, but adds; the main slot also gets num added, so it grows with every
	/// indexed addition.
	/// </summary>
	public static void addVal(G_DataType type ,int index ,int num)
	{
		G_Data data = mData.data[ (int)type ];
		if(index >= 0)
		{
			if(data.list.Count <= index )
			{
				int i = data.list.Count;
				while(i <= index)
				{
					data.list.Add( new G_Data() );
					i++;
				}
			}
			data.list[index].addVal(num);
		}
		GameDataManager.addVal(type, num);
	}

	/**
	 * 获取int型游戏数据
	 * */
	public static int getVali( G_DataType type , int index )
	{
		// An index past the list's end returns 0 without growing the list; a negative index reads
		// the main slot.
		G_Data data = mData.data[ (int)type ];
		if(index >= 0)
		{
			if(data.list.Count <= index )
			{
				return 0;
			}
			return data.list[index].getVali();
		}
		return data.getVali ();
	}

	/// <summary>
	/// Returns the live slot, so changes made through it skip events and the score and Start rules.
	/// </summary>
	public static G_Data getData(G_DataType type)
	{
		return mData.data[ (int)type ];
	}

	public static void setVal (G_DataType type, int index, float num)
	{
		G_Data data = mData.data [ (int)type ];
		if (index >= 0) {
			if (data.list.Count <= index) {
				int i = data.list.Count;
				while (i <= index) {
					data.list.Add (new G_Data ());
					i++;
				}
			}
			data.list [ index ].setVal (num);
		}
		GameDataManager.setVal (type, num);
	}

	public static void addVal(G_DataType type ,int index ,float num)
	{
		G_Data data = mData.data[ (int)type ];
		if(index >= 0)
		{
			if(data.list.Count <= index )
			{
				int i = data.list.Count;
				while(i <= index)
				{
					data.list.Add( new G_Data() );
					i++;
				}
			}
			data.list[index].addVal(num);
		}
		GameDataManager.addVal(type, num);
	}

	/**
	 * 获取float型游戏数据
	 * */
	public static float getValf( G_DataType type , int index )
	{
		G_Data data = mData.data[ (int)type ];
		if(index >= 0)
		{
			if(data.list.Count <= index )
			{
				return 0;
			}
			return data.list[index].getValf();
		}
		return data.getValf ();
	}


	/// <summary>
	/// PickUpType values are cast straight to G_DataType, so a pickup type addresses the slot with
	/// the same number.
	/// </summary>
	public static void addVal(PickUpType type , float num = 1)
	{
		GameDataManager.addVal ((G_DataType)type, num);
	}

	public static void addVal(PickUpType type ,int num = 1)
	{
		GameDataManager.addVal ((G_DataType)type, num);
	}

	public static void addVal(PickUpType type ,int index ,int num)
	{
		GameDataManager.addVal ((G_DataType)type, index, num);
	}
	
	public static void addVal(PickUpType type ,int index ,float num)
	{
		GameDataManager.addVal ((G_DataType)type, index, num);
	}
	
	public static float getValf( PickUpType type )
	{
		return getValf ((G_DataType)type, false);
	}
	
	public static float getValf( PickUpType type , int index )
	{
		return getValf ((G_DataType)type, index);
	}
	
	/**
	 * 获取int型游戏数据
	 * */
	public static int getVali( PickUpType type )
	{
		return getVali ((G_DataType)type, false);
	}
	
	public static int getVali( PickUpType type , int index )
	{
		return getVali ((G_DataType)type, index);
	}



	/// <summary>
	/// Resets one slot and each of its list entries without dispatching events; the list keeps its
	/// length.
	/// </summary>
	public static void resetVal( G_DataType type )
	{
		G_Data data = mData.data [ (int)type ];
		data.Reset ();
		if (data.list != null) {
			int count = data.list.Count;
			for (int i = 0; i < count; i++) {
				data.list [ i ].Reset ();
			}
		}
	}
	
	public static void ResetInGame()
	{
		Log.d ("ResetInGame");
		// Only slots from Var_Start up to index 99 are cleared here, a narrower range than Reset.
		G_DataType i = G_DataType.Var_Start;
		while ((int)i < 100) {
			mData.data[(int)i].Reset();
			i++;
		}
		costItems.Clear ();
		DynamicData.Clear ();
		// The start event carries the current level. A level of 0 or more records through
		// PlayerUtils that level mode was entered, and the run is flagged active after the
		// dispatch.
		mStartGameEvent.curLevelId = getVali (G_DataType.Game_Level);
		GameEventDispatcher.dispatcherEvent ("G_StartGameEvent", mStartGameEvent);//重置数据，并开始
		if (mStartGameEvent.curLevelId >= 0)
						HasEnterLevelMode = true;
		CurrentGaming = true;
	}

	/// <summary>
	/// 当前是否进入方块游戏
	/// </summary>
	/// <value><c>true</c> if has enter level mode; otherwise, <c>false</c>.</value>
	public static bool HasEnterLevelMode
	{
		get{return (PlayerUtils.GetInt ("is_user_has_enter_level_mode", 0) == 1);}
		set{PlayerUtils.Save ("is_user_has_enter_level_mode", 1);}
	}

	public static bool CurrentGaming{
		// Stored as 1 or 0 in the Count slot; any other value there reads as false.
		get{return getVali(G_DataType.Count) == 1;}
		set{
			Log.d ("CurrentGaming : " + value);
			setVal (G_DataType.Count,value?1:0);
			}
	}

	/// <summary>
	/// 增加所花费的物品－用于关卡结算
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="nums">Nums.</param>
	public static void addCostItem(ItemID id , int nums)
	{	
		// An item's first cost clones it from ItemManager with count 0 and keeps that clone; later
		// calls only add to its Count, so adding 2 then 3 leaves 5.
		int itemType = (int)id;
		if (!costItems.ContainsKey (itemType)) {
			Item item = ItemManager.instance.CloneItem(itemType, 0);//不保留种类时候，第二个参数，不填进入游戏的时候获取价格
			costItems.Add(itemType,item);
		}
		costItems [ itemType ].Count += nums;
		
	}
	
	public static Dictionary<int,Item> getCostItems()
	{
		// Returns the dictionary itself, so callers see later additions and the clearing done by
		// Reset.
		return costItems;
	}

	public static float getValf( G_DataType type , bool tryParse = false )
	{
		return ( mData.data[ (int)type ].getValf ( tryParse ));
	}

	public static int getVali( G_DataType type , bool tryParse = false)
	{
		return ( mData.data [ (int)type ].getVali ( tryParse ));
	}

	public static string getValstr( G_DataType type , bool tryParse = false )
	{
		return mData.data [ (int)type ].getValstr ( tryParse );
	}
	
	public static int getCurrentRoleIndex(){
		// Values below 100 are taken as an index and values of 100 or above as an id: 3 gives
		// index 3, and 105 gives index 5.
		int val = getVali(G_DataType.Role_Id);
		if(val < 100) return val;
		return val - 100;
	}
	
	public static int getCurrentRoleId(){
		// Opposite conversion: 3 gives 103, and 105 stays 105.
		int val = getVali(G_DataType.Role_Id);
		if(val >= 100 ) return val;
		return val + 100;
	}

	/// <summary>
	/// 获取当前坐骑的-索引
	/// </summary>
	/// <returns>The current rider index.</returns>
	public static int getCurrentRiderIndex(){
		// A negative value returns -1; values at or above ItemIDCustom.Rider are ids and are
		// shifted down to an index.
		int val = getVali(G_DataType.Rider_ID);
		if (val < 0)
						return -1;
		if (val >= (int)ItemIDCustom.Rider)
				return val - (int)ItemIDCustom.Rider;
		return val;
	}
	/// <summary>
	/// 获取当前坐骑的-id
	/// </summary>
	/// <returns>The current rider identifier.</returns>
	public static int getCurrentRiderId(){
		int val = getVali(G_DataType.Rider_ID);
		if (val < 0)
						return -1;
		if (val < (int)ItemIDCustom.Rider)
			return val + (int)ItemIDCustom.Rider;
		return val;
	}

	public static int getCurrentSnowboardIndex(){
		// Same scheme with 960 as the offset: 965 gives index 5 and 5 stays 5, while
		// getCurrentSnowboardId turns 5 into 965.
		int val = getVali(G_DataType.Snow_Board_Index);
		if (val < 0)
						return -1;
		if (val >= 960)
				return val - 960;
		return val;
	}
	
	public static int getCurrentSnowboardId(){
		int val = getVali(G_DataType.Snow_Board_Index);
		if (val < 0)
						return -1;
		if (val < 960)
			return val + 960;
		return val;
	}

	public static GameChannel getCurrentChannel() 
	{
		return (GameChannel)getVali(G_DataType.GAME_CHANNEL);
	}

	public static void setCurrentChannel(GameChannel channel)
	{
		setVal (G_DataType.GAME_CHANNEL, (int)channel);
	}

	public static int getCurrentPetIndex(){
		// Values below ItemIDCustom.Pet are returned unchanged, negatives included; larger values
		// lose the offset.
		int val = getVali(G_DataType.Pet_ID);
		if(val < (int)ItemIDCustom.Pet) return val;
		return val - (int)ItemIDCustom.Pet;
	}
	
	public static int getCurrentPetId(){
		int val = getVali(G_DataType.Pet_ID);
		if (val < 0)
						return -1;
		if (val < (int)ItemIDCustom.Pet)
				return val + (int)ItemIDCustom.Pet;
		return val;
	}

	private static void registerEvt()
	{
		// Each of the seven registrations adds one event and sets bit (type - 35) in eventFlags;
		// Dictionary.Add throws on a duplicate key, and Initialize calls this only while mData is
		// null.
		events.Add (G_DataType.Game_Status, mGameStatusEvt);
		eventFlags |= (long)(1)<<((int)G_DataType.Game_Status - 35);
		events.Add (G_DataType.Last_Consume_Prop, mConsumeEVT);
		eventFlags |= (long)(1)<<((int)G_DataType.Last_Consume_Prop - 35);
		events.Add (G_DataType.Health, mHealthEvt);
		eventFlags |= (long)(1)<<((int)G_DataType.Health - 35);
		events.Add (G_DataType.Coin_Collection, mCollectionCoinEvt);
		eventFlags |= (long)(1)<<((int)G_DataType.Coin_Collection - 35);
		events.Add (G_DataType.Kill_NPC, mKillNpcEvent);
		eventFlags |= (long)(1)<<((int)G_DataType.Kill_NPC - 35);
		events.Add (G_DataType.Task_Progress, mTaskProgressEvent);
		eventFlags |= (long)(1)<<((int)G_DataType.Task_Progress - 35);
		events.Add (G_DataType.Game_Time_Remain, mTimeRemainChangeEvent);
		eventFlags |= (long)(1)<<((int)G_DataType.Game_Time_Remain - 35);
	}

	public static void SetGameMode(int model)
	{
		GameDataManager.setVal(G_DataType.Game_Mode, model);
	}

	public static int GetCurrentGameMode()
	{
		return GameDataManager.getVali(G_DataType.Game_Mode);
	}
}

/// <summary>
/// 游戏数据信息
/// </summary>

[System.Serializable]
internal class  G_DataInfo{
	public G_Data[] data;
}

/// <summary>
/// 数据类，用于存储各种类型的数据
/// </summary>
[System.Serializable]
public class G_Data
{
	/// <summary>
	/// 数据类型
	/// </summary>
	internal G_ValueType mType;
	/// <summary>
	/// Per-instance offset from 124 to 878, added to the stored int and float; Ival and Fval remove
	/// it on read, so callers see the real value.
	/// </summary>
	private int FLAG;
	private int iVal ;
	private float fVal;
	private string sVal;

	/// <summary>
	/// Sub-values used by the indexed accessors; Reset zeroes the entries but keeps them.
	/// </summary>
	public List<G_Data> list;

	public G_Data()
	{
		// FLAG is set before Reset because Reset writes through Ival and Fval, which add it.
		FLAG = UnityEngine.Random.Range (124, 879);
		Reset();
	}

	public void Reset()
	{
		Ival = 0;
		Fval = 0;
		sVal = "";
		if (list == null)
						list = new List<G_Data> ();
		int i = 0;
		while (i < list.Count) {
			list[ i ].Reset ();
			i++;
		}
	}

	public void setVal(int val)
	{
		mType = G_ValueType.Int;
		Ival = val;
	}

	private int Ival{
		// With FLAG 300, storing 5 keeps 305 and reading returns 5.
		get{ return iVal - FLAG;}
		set{ iVal = value + FLAG;}
	}
	
	private float Fval{
		get{ return fVal - FLAG;}
		set{ fVal = value + FLAG;}
	}
	
	public void addVal(int val)
	{
		mType = G_ValueType.Int;
		Ival = Ival + val;
	}
	
	public void setVal(float val)
	{
		mType = G_ValueType.Float;
		Fval = val;
	}
	
	public void addVal(float val)
	{
		mType = G_ValueType.Float;
		Fval +=  val;
	}

	public void setVal(string val)
	{
		mType = G_ValueType.String;
		sVal = val;
	}

	/// <summary>
	/// Without tryParse this returns the float field whatever type was last written; with it, the
	/// last written type picks the source. A string that fails to parse gives 0, because TryParse
	/// sets its out value to 0 on failure.
	/// </summary>
	public float getValf( bool tryParse = false ){
		if (tryParse) {
			switch( mType ){
			case G_ValueType.Int:
				return Ival;
			case G_ValueType.Float:
				return Fval;
			case G_ValueType.String:
				float result = -1;
				float.TryParse( sVal , out result );
				return result;
			}
		}
		return Fval;
	}

	
	/// <summary>
	/// With tryParse a float value is truncated toward zero, e.g. 2.9 gives 2.
	/// </summary>
	public int getVali( bool tryParse = false){
		if (tryParse) {
			switch( mType ){
			case G_ValueType.Int:
				return Ival;
			case G_ValueType.Float:
				return (int)Fval;
			case G_ValueType.String:
				int result = -1;
				int.TryParse( sVal , out result );
				return result;
			}
		}
		return Ival;
	}


	/// <summary>
	/// Without tryParse this returns the string field, which is empty after Reset.
	/// </summary>
	public string getValstr(bool tryParse = false)
	{
		if (tryParse) {
			switch( mType ){
			case G_ValueType.Int:
				return Ival.ToString();
			case G_ValueType.Float:
				return Fval.ToString();
			case G_ValueType.String:
				return sVal;
			}
		}
		return sVal;
	}

	/**
	 * 返回数据类型
	 * */
	public G_ValueType getValueType()
	{
		return mType;
	}
}


/// <summary>
/// Activity identifier.
/// </summary>
public class ActivityIdD
{
	/// <summary>
	/// 普通无活动
	/// </summary>
	public const int Normal = 0;//普通
	/// <summary>
	/// 万圣节活动
	/// </summary>
	public const int Activity_Wanshengji = 1;//万圣节活动
	public const int Activity_Christmas = 2;//圣诞节活动
}
