/*
 * Loads a list of bonus entries from the "additionCfg" config and parses each entry's text fields
 * into a number and a kind, either flat or percentage. It then combines the entries that currently
 * apply to produce boosted game values. CalcCount collects the entries for the current role, and
 * optionally for the current pet, rider and VIP message; CalcAdditions and ParseItem sum them into
 * an AdditionCount, with percentages divided by 100. Most Calc*Result methods then apply value *
 * (1 + rate) + flat, while cooldowns use value * (1 - rate) - flat. The AdditionManager singleton
 * loads the config on first access and reloads it when the config loader reports an update.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable ]
public class AdditionItem 
{
	
	/// <summary>
	/// Key in AdditionManager's itemMap; it is also printed at the front of parse error logs.
	/// </summary>
	public int id = 0 ;
	
	/// <summary>
	/// Kind of each bonus, set by Init from the matching text field; ParseItem uses it to choose
	/// whether the value is added as a flat amount or as a percentage.
	/// </summary>
	public AdditionType propTimeType ; 
	public AdditionType propCDTimeType ;
	public AdditionType scoreAddType ;
	public AdditionType coinAddType ;
	public AdditionType skillCDTimeType ;
	public AdditionType skillDurationType ;
	public AdditionType dropAddType ;
	public AdditionType bossHurtAddType ;
	public AdditionType rewardAddType ;
	public AdditionType noteAddType ;
	public AdditionType letteryAddType ;
	public AdditionType doubleAddType;
	public AdditionType privilegeAddType;
	public AdditionType resurrectionAddType;
	public AdditionType weightAddType;
	public AdditionType hitAddType;
	public AdditionType weaponForceAddType;
	
	/// <summary>
	/// Raw bonus text from config: a number such as "5" gives a flat bonus, "20%" gives a
	/// percentage, and empty means no bonus.
	/// </summary>
	public string propTime = "";//道具持续时间
	public string propCDTime = "";//道具CD时间时间
	public string skillCDTime = "";//技能CD时间
	public string skillDurationTime = "";//技能持续时间
	public string scoreAdd ="";
	public string coinAdd ="";
	public string dropAdd ="";
	public string spriteName = "";
	public string bossAdd ="";
	public string rewardAdd ="";
	public string noteAdd ="";//遥控器加成
	public string letteryAdd="";//抽奖加成
	public string doubleAdd="";
	public string privilegeAdd="";
	public string resurrectionAdd="";
	public string weightAdd ="";//质量
	public string hitAdd ="";
	public string weaponForceAdd ="";
	
	/// <summary>
	/// Parsed numbers written by Init through checkType; a percentage keeps its figure as written
	/// (20 for "20%"), and ParseItem does the division by 100.
	/// </summary>
	public float weightValue =0;
	public float hitValue = 0;
	
	public float propTimeValue ;
	public float propCDTimeValue ;
	public float scoreAddValue ;
	public float coinAddValue ;
	public float skillCDTimeValue  ;
	public float skillDurationValue ;//技能持续时间
	public float dropAddValue ;
	public float bossHurtAddValue ;
	public float rewardAddValue ;
	public float noteAddValue ;
	public float letteryAddValue ;
	public float doubleAddValue;
	public float privilegeAddValue;
	public float resurrectionAddValue;
	public float weaponForceAddValue;
	public string desc;
	/// <summary>
	/// Filled by Init by splitting desc on '#'.
	/// </summary>
	[HideInInspector]public string[] descList;
	
	
	/// <summary>
	/// Must run before the entry takes part in any sum, because the types and values start unset;
	/// loadCfg calls it for each loaded entry. Each field is parsed on its own, so a bad field only
	/// zeroes that one bonus.
	/// </summary>
	public void Init()
	{
		coinAddType = checkType(coinAdd,ref coinAddValue);
		propTimeType = checkType(propTime,ref propTimeValue);
		propCDTimeType = checkType(propCDTime , ref propCDTimeValue ); 
		scoreAddType = checkType(scoreAdd,ref scoreAddValue);
		skillCDTimeType = checkType(skillCDTime,ref skillCDTimeValue);
		skillDurationType = checkType(skillDurationTime,ref skillDurationValue);
		dropAddType = checkType(dropAdd,ref dropAddValue);
		bossHurtAddType = checkType(bossAdd,ref bossHurtAddValue);
		rewardAddType = checkType(rewardAdd,ref rewardAddValue);
		noteAddType = checkType(noteAdd,ref noteAddValue);
		letteryAddType = checkType(letteryAdd,ref letteryAddValue);
		doubleAddType = checkType(doubleAdd,ref doubleAddValue);
		privilegeAddType = checkType(privilegeAdd,ref privilegeAddValue);
		resurrectionAddType = checkType(resurrectionAdd,ref resurrectionAddValue);
		weightAddType = checkType(weightAdd,ref weightValue);
		hitAddType = checkType(hitAdd,ref hitValue);
		weaponForceAddType = checkType(weaponForceAdd ,ref weaponForceAddValue );
		descList = desc.Split('#');
	}
	
	
	/// <summary>
	/// Returns NUMBIC or Rate and writes the parsed number through value. Traces: "5" gives 5 and
	/// NUMBIC; "20%" drops the last character, parses 20 and gives Rate; "0", "-3" or "abc" log an
	/// error, set value to 0 and give NONE. On empty or null input value is left untouched and NONE
	/// is returned.
	/// </summary>
	AdditionType checkType(string str ,ref float value )
	{  
		if (!string.IsNullOrEmpty (str)) {
			if (str.Contains ("%")) {
				// Only the last character is removed, so the percent sign is expected at the end;
				// "%20" becomes "%2" and fails to parse.
				string substr = str.Substring (0, str.Length - 1);
				// Zero and negative numbers are rejected along with unparsable text, so a Rate or
				// NUMBIC result always carries a positive value.
				if (!float.TryParse (substr, out value) ||  value <= 0) {
					value = 0;
					Debug.LogError (id + "___Addition Parse Error " + str);
					return AdditionType.NONE;
				}
				return AdditionType.Rate;
			} else {
				if (!float.TryParse (str, out value) ||  value <= 0) {
					value = 0 ;
					Debug.LogError (id + "___Addition Parse Error " + str);
					return AdditionType.NONE;
				}
				return AdditionType.NUMBIC;
			}
		} else {
			return AdditionType.NONE;
		}
	} 
	
	/// <summary>
	/// Integer division truncates: a coinAddValue of 12 gives 2, and anything below 5 gives 0.
	/// </summary>
	public int GetCoinAddCount()
	{
		return (int)(this.coinAddValue / 5);
	}
	/// <summary>
	/// Same truncation as GetCoinAddCount, applied to scoreAddValue.
	/// </summary>
	public int GetScoreAddCount()
	{
		return (int)(this.scoreAddValue / 5 );
	}
	  
}
/// <summary>
/// 道具加成结果信息
/// </summary>
public class AdditionCount 
{
	/// <summary>
	/// Totals of percentage bonuses as fractions: entries of "20%" and "10%" sum to 0.3.
	/// </summary>
	public float propTimeRateValue;

	public float cdTimeRateValue ;

	public float scoreAddRateValue ;

	public float coinAddRateValue ;

	public float skillDurationTimeRateValue ;

	public float skillCDTimeRateValue ;

	public float dropAddRateValue;

	public float bossHurtRateValue ;

	public float rewardRateValue ;

	public float noteRateValue ;

	public float letteryRateValue =0;
	public float doubleRateValue =0;
	public float privilegeRateValue=0;
	public float resurrectionRateValue=0;

	public float weaponForceRateValue = 0;
 

	/// <summary>
	/// Totals of flat bonuses, summed as parsed: entries of 5 and 3 give 8.
	/// </summary>
	public float propTimeNumicValue ;

	public float cdTimeNumicValue ;

	public float scoreAddNumicValue ;

	public float coinAddNumicValue ;

	public float skillDurationTimeNumicValue ;

	public float skillCDTimeNumicValue ;
	 
	public float dropAddNumicValue ;

	public float bossHurtNumicValue ;

	public float rewardNumicValue ;

	public float noteNumicValue ;

	public float letteryNumicValue =0;
	public float doubleNumicValue = 0;
	public float privilegeNumicValue=0;
	public float resurrectionNumicValue =0;
	public float weaponForceNumicValue = 0;
}

public class AdditionManager 
{
	const string CFG_NAME = "additionCfg";
	/// <summary>
	/// Created by the instance getter on first access, which also loads the config through the
	/// private constructor.
	/// </summary>
	static AdditionManager _instance;
	public static AdditionManager instance
	{
		get
		{
			if( _instance == null)
			{
				_instance = new AdditionManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 道具掉落加成.
	/// </summary>
	/// <returns>The drop addition.</returns>
	public float ItemDropAddition()
	{ 
		// Only the current player's item drop bonus from RoleManager is summed here; the entries
		// in itemMap are not consulted.
		float addition = 0 ;
		addition += RoleManager.instance.PlayerItemDropAdd();

		return addition;
	}
	/// <summary>
	/// 所有加成项.
	/// </summary>
	private Dictionary<int, AdditionItem> itemMap = new Dictionary<int, AdditionItem>();
	/// <summary>
	/// Returned by GetAddition for unknown ids. All its numeric values are zero, so ParseItem adds
	/// nothing for it whatever its types are; the same instance is shared by every such lookup.
	/// </summary>
	private AdditionItem EmptyItem = new AdditionItem(){ id = -1 , propTimeType = AdditionType.NONE , propCDTimeType = AdditionType.NONE 
		, coinAddType=AdditionType.NONE ,scoreAddType=AdditionType.NONE };

	/// <summary>
	/// 已激活加成.
	/// </summary>
	private List<int> additions = new List<int>();
	
	/// <summary>
	/// Private so that instances come only from the instance getter; loading here fills the map
	/// before the first lookup.
	/// </summary>
	private AdditionManager()
	{
		loadCfg();
	}
	/// <summary>
	/// 加载配置表.
	/// </summary>
	public void loadCfg()
	{
		List<AdditionItem> configs = new List<AdditionItem>();
		// Passing OnCfgUpgradeResult lets the loader call back when the config changes, which
		// reruns this method.
		FileUtil.loadConfig<List<AdditionItem>>(CFG_NAME, ref configs, OnCfgUpgradeResult, false);
		
		// A null or empty result leaves the existing map in place, so a reload that returns
		// nothing keeps the previous entries.
		if (configs != null && configs.Count > 0) {
			itemMap.Clear ();
			int count = configs.Count;
			AdditionItem item;
			for (int i = 0; i < count; i++) {
				item = configs [i];
				item.Init ();
				// Dictionary.Add throws on a repeated id, which stops the rest of the list from
				// being added.
				itemMap.Add (item.id, item);
			}
		}
	}
	private void OnCfgUpgradeResult(string cfgName)
	{
		// The callback can carry other config names; only this manager's file triggers a reload.
		if(CFG_NAME == cfgName)
		{
			loadCfg ();
		}
	}
	/// <summary>
	/// 获取道具加成项.
	/// </summary>
	/// <returns>The addition.</returns>
	/// <param name="additionId">Addition identifier.</param>
	public AdditionItem GetAddition(int additionId)
	{
		// Never returns null: a missing id falls back to EmptyItem, so callers can read fields
		// without a null check.
		if (itemMap.ContainsKey (additionId)) {
			return itemMap [additionId];
		} 
		return EmptyItem;
	}
	/// <summary>
	/// 重置激活加成.
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Reset(List<int> ids = null)
	{
		// Replaces rather than merges: passing null or no argument leaves the active list empty.
		additions.Clear ();
		if (ids != null) {
			additions.AddRange (ids);
		}
	}
	/// <summary>
	/// 添加激活加成项.
	/// </summary>
	public void AddAdition(int id)
	{
		additions.Add (id);
	}
      
	/// <summary>
	/// 魔王伤害结果计算.
	/// </summary>
	/// <returns>The boss hurt addion result.</returns>
	public float GetBossHurtAddionResult(float value)
	{
		// Rate is applied before the flat bonus: 100 with 10% and +5 gives 100 * 1.1 + 5 = 115.
		float ret = value ;
		AdditionCount sum = CalcCount(true, true);
		ret *= ( 1 + sum.bossHurtRateValue );
		ret += sum.bossHurtNumicValue;
		return ret;
	}
	
	/// <summary>
	/// 计算分数加成结果.
	/// </summary>
	/// <returns>The score result.</returns>
	/// <param name="score">Score.</param>
	public float CalcScoreResult(float score)
	{
		float ret = score;
		// Sums the role, pet, rider and VIP bonuses; a score of 200 with 20% and +10 gives 200 *
		// 1.2 + 10 = 250.
		AdditionCount sum = CalcCount(true, true);
		ret *= ( 1 + sum.scoreAddRateValue );
		ret += sum.scoreAddNumicValue;
		return ret;
	}

	public float CalcRewardResult( float reward )
	{
		float ret = reward ;
		AdditionCount sum = CalcCount( true , true );
		ret *= ( 1 + sum.rewardRateValue );
		ret += sum.rewardNumicValue;
		return ret ;
	}
	/// <summary>
	/// Returns the flat reward total alone, without a base value; CalcRewardRateResulet returns the
	/// rate total in the same way.
	/// </summary>
	public float CalcRewardNumicResult()
	{
		AdditionCount sum = CalcCount( true , true );
		return sum.rewardNumicValue ;
	}

	public float CalcRewardRateResulet()
	{
		AdditionCount sum = CalcCount( true , true );
		return sum.rewardRateValue  ;
	}
	
	/// <summary>
	/// 计算金币加成结果.
	/// </summary>
	/// <returns>The coin result.</returns>
	/// <param name="value">Value.</param>
	public float CalcCoinResult(float value)
	{
		float ret = value ;
		AdditionCount sum = CalcCount(true, true);
		ret *= ( 1 + sum.coinAddRateValue );
		ret += sum.coinAddNumicValue;
		return ret;
	}

	float getCoinMultiple(float coin)
	{
		// Reads two slots of the current role's propertyInfos, chosen from its item level: Level -
		// 1 first, then Level + 4, so level 2 reads indices 1 and 6. The first slot whose addition
		// has a nonzero coinAddValue multiplies coin by that raw value, whatever its type;
		// otherwise coin is returned unchanged.
		RoleAttr curRole = RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID);
		Item item = ItemManager.instance.GetItem(curRole.ID);
		AdditionItem additionItem;
		
		// The Count checks keep each index below the list length; the level must be at least 1 for
		// the first index to be valid.
		if (curRole.propertyInfos.Count > item.Level - 1)
		{
			additionItem =instance.GetAddition(curRole.propertyInfos[item.Level - 1]);
			if(additionItem.coinAddValue != 0)
			{
				return additionItem.coinAddValue * coin;
			}
		}
		
		if (curRole.propertyInfos.Count > item.Level + 4)
		{
			additionItem =instance.GetAddition(curRole.propertyInfos[item.Level + 4]);
			if (additionItem.coinAddValue != 0)
			{
				return additionItem.coinAddValue * coin;
			}
		}
		return coin;
	}
	/// <summary>
	/// 计算道具持续时间加成结果.
	/// </summary>
	/// <returns>The prop time result.</returns>
	/// <param name="value">Value.</param>
	public float CalcPropTimeResult(float value)
	{
		float ret = value;
		AdditionCount sum = CalcCount(true, true);
		ret *= ( 1 + sum.propTimeRateValue ) ;
		ret += sum.propTimeNumicValue;
		
		Debug.Log( "道具持续时间由 " + value + " 加成到 " + ret );
		return ret;
	}
	
	/// <summary>
	/// 计算抽奖免费次数加成结果.
	/// </summary>
	/// <returns>The lottery free count result.</returns>
	public float CalcLettryFreeResult()
	{
		// Returns the flat lottery total only, as a count rather than a multiplier.
		AdditionCount sum = CalcCount(true, true);

		return sum.letteryNumicValue;
	}
	
	/// <summary>
	/// 计算道具CD时间加成结果.
	/// </summary>
	/// <returns>The prop CDT ime result.</returns>
	/// <param name="value">Value.</param>
	public float CalcPropCDTimeResult(float value)
	{
		float ret = value;
		
		AdditionCount sum = CalcCount(true, true);
		// Cooldown bonuses shorten the time: 10 seconds with 30% and 2 gives 10 * 0.7 - 2 = 5, and
		// Mathf.Max keeps larger bonuses from pushing the result below 0.
		ret *= ( 1 - sum.cdTimeRateValue ) ;
		ret -= sum.cdTimeNumicValue;
		
		Debug.Log( "道具CD时间由 " + value + " 加成到 " + ret );
		
		return Mathf.Max( 0 , ret );
	}
	
	/// <summary>
	/// 计算宝箱掉落加成结果.
	/// </summary>
	/// <returns>The drop add result.</returns>
	/// <param name="value">Value.</param>
	public float CalcDropAddResult(float value)
	{
		float ret = value;
		
		AdditionCount sum = CalcCount(true, true);
		// The value here is a chance: 0.1 with a 50% bonus and no flat bonus becomes 0.15.
		ret *= ( 1 + sum.dropAddRateValue ) ;
		ret += sum.dropAddNumicValue;
		
		Debug.Log( "宝箱掉落概率由 " + value + " 加成到 " + ret );
		
		return ret;
	}

	/// <summary>
	/// 计算特权包加成结果.
	/// </summary>
	/// <returns>The privilege result.</returns>
	public float CalcPrivilegeResult()
	{
		AdditionCount sum = CalcCount(true, true);		
		return sum.privilegeNumicValue;
	}
 
	/// <summary>
	/// 计算武器威力加成,
	/// </summary>
	/// <returns>The weapon force result.</returns>
	/// <param name="Force">Force.</param>
	public float CalcWeaponForceResult(float Force)
	{
		float ret = Force ; 
		AdditionCount sum = CalcCount(true, true);
		Debug.Log ("AdditionCount-----------------------:"+sum);
		// Same rate-then-flat formula as the other bonuses; the surrounding Debug lines log the
		// totals and the result.
		ret *= ( 1 + sum.weaponForceRateValue ) ;
		ret += sum.weaponForceNumicValue;
		Debug.Log ("Result--------------:"+ret);
		Debug.Log ("ret.weaponForceRateValue"+sum.weaponForceRateValue);
		Debug.Log ("ret.weaponForceNumicValue"+sum.weaponForceNumicValue);
		Debug.Log ("result---------------:"+ret);
	
		return ret  ;
	}

	/// <summary>
	/// 计算技能加成结果.
	/// </summary>
	/// <returns>The s kill addition.</returns>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="type">Type.</param>
	public SkillV2 CalcSKillAddition(int skillId,OwnerType type)
	{
		SkillV2 origin = SkillConfigManager.getSkill (skillId);
		// Edits are made on the result of Clone rather than on the object returned by getSkill.
		SkillV2 ret = origin.Clone ();
		AdditionCount sum = null;

		//计算技能加成
		switch (type) {
		case OwnerType.Pet:
			sum = CalcCount(true, false);
			break;
		case OwnerType.Rider:
			sum = CalcCount(false, true);
			break;
		default:
			sum =  CalcCount(true, true);
			break;
		}

		// Cooldown shrinks and is floored at 0, while duration grows with no bound: cdTime 8 with
		// 25% gives 6, and duration 4 with 50% and +1 gives 7.
		ret.cdTime *= ( 1 - sum.skillCDTimeRateValue ) ;
		ret.cdTime -= sum.skillCDTimeNumicValue;
		ret.cdTime = Mathf.Max(ret.cdTime,0);

		ret.duration *= ( 1 + sum.skillDurationTimeRateValue ) ;
		ret.duration += sum.skillDurationTimeNumicValue;

		return ret;
	}
	
	/// <summary>
	/// 加成统计接口.
	/// </summary>
	/// <returns>The count.</returns>
	public AdditionCount CalcCount(bool pet = true, bool rider = true)
	{
		// Every field is summed, so the order in which entries are gathered does not change the
		// result.
		List<AdditionItem> items = new List<AdditionItem>(); 

		int roleId = RoleManager.instance.curRoleID;
		RoleAttr roleAttr = RoleManager.instance.getRoleAttr( roleId );


		// The role's entry is always included; if its id is unknown, EmptyItem adds nothing.
		items.Add(GetAddition(roleAttr.getAdditionID(false)));

		int petId = PetManager.instance.curPetId;
		// A pet or rider id of 0 or less is treated as nothing equipped.
		if(pet&&petId > 0)
		{
			PetAttribute attr = PetManager.instance.getPetAttributeByItemID(petId);
			// The entry depends on the pet's current level, so a level change changes the bonus.
			int additionId = attr.m_Config.getAdditionIDByLevel(attr.m_Config.petLevel);
			items.Add(GetAddition(additionId));
		}
		
		int riderId = RiderManager.instance.curRiderId;
		if(rider && riderId > 0)
		{
			Rider curRider =  RiderManager.instance.getRider (riderId);
			items.Add (GetAddition (curRider.getAdditionIDByLevel (curRider.RiderLevel)));
		}

		if (VIPManager.HasVip ()) {
			// getMessage is called with -1; a null message skips the VIP entry.
			VipMessage msg = VIPManager.getMessage (-1);
			if (msg != null) {
				AdditionItem item = GetAddition (msg.additionId);
				items.Add (item);
			}
		}

		return CalcAdditions(items);
	}

	AdditionCount CalcAdditions(List<AdditionItem> items)
	{
		// Starts from a fresh AdditionCount on each call, so totals never carry over between
		// calculations.
		AdditionCount ret = new AdditionCount ();
		int count = items.Count;
		AdditionItem item;
		for (int i = 0; i < count; i++)
		{
			item = items[i];
			ParseItem( item , ref ret);
		}
		return ret;
	}
	
	AdditionCount CalcAdditions()
	{
		// Same summing as the list overload, but over the ids stored by Reset and AddAdition.
		AdditionCount ret = new AdditionCount ();
		int count = additions.Count;
		AdditionItem item;
		for (int i = 0; i < count; i++)
		{
			item = GetAddition( additions[i] );
			ParseItem( item , ref ret);
		}
		return ret;
	}
	
	/// <summary>
	/// Each switch reads one bonus kind: NUMBIC adds the value to the flat total, Rate adds value /
	/// 100 to the rate total, and any other type adds nothing. For example "15%" adds 0.15 to the
	/// rate total.
	/// </summary>
	void ParseItem(AdditionItem item, ref AdditionCount ret)
	{
		switch (item.propTimeType) 
		{
			case AdditionType.NUMBIC:
				ret.propTimeNumicValue += item.propTimeValue;
				break;
			case AdditionType.Rate:
				ret.propTimeRateValue += item.propTimeValue / 100;
				break;
		}
		
		switch (item.propCDTimeType) {
			case AdditionType.NUMBIC:
			ret.cdTimeNumicValue += item.propCDTimeValue;
			break;
			case AdditionType.Rate:
			ret.cdTimeRateValue += item.propCDTimeValue / 100;
			break;
		}
		
		switch (item.scoreAddType) {
			case AdditionType.NUMBIC:
			ret.scoreAddNumicValue += item.scoreAddValue;
			break;
			case AdditionType.Rate:
			ret.scoreAddRateValue += item.scoreAddValue / 100;
			break;
		}
		
		switch (item.coinAddType) {
			case AdditionType.NUMBIC:
			ret.coinAddNumicValue += item.coinAddValue;
			break;
			case AdditionType.Rate:
			ret.coinAddRateValue += item.coinAddValue / 100;
			break;
		}
		
		switch (item.skillCDTimeType) {
			case AdditionType.NUMBIC:
			ret.skillCDTimeNumicValue += item.skillCDTimeValue;
			break;
			case AdditionType.Rate:
			ret.skillCDTimeRateValue += item.skillCDTimeValue / 100;
			break;
		}
		
		switch (item.skillDurationType) {
			case AdditionType.NUMBIC:
			ret.skillDurationTimeNumicValue += item.skillDurationValue;
			break;
			case AdditionType.Rate:
			ret.skillDurationTimeRateValue += item.skillDurationValue / 100;
			break;
		}
		
		switch (item.dropAddType) {
			case AdditionType.NUMBIC:
			ret.dropAddNumicValue += item.dropAddValue;
			break;
			case AdditionType.Rate:
			ret.dropAddRateValue += item.dropAddValue / 100;
			break;
		}
		
		switch (item.bossHurtAddType) {
			case AdditionType.NUMBIC:
			ret.bossHurtNumicValue += item.bossHurtAddValue;
			break;
			case AdditionType.Rate:
			ret.bossHurtRateValue += item.bossHurtAddValue / 100;
			break;
		}
		
		switch (item.rewardAddType) {
			case AdditionType.NUMBIC:
			ret.rewardNumicValue += item.rewardAddValue;
			break;
			case AdditionType.Rate:
			ret.rewardRateValue += item.rewardAddValue / 100;
			break;
		}
		
		switch (item.noteAddType) {
			case AdditionType.NUMBIC:
			ret.noteNumicValue += item.noteAddValue;
			break;
			case AdditionType.Rate:
			ret.noteRateValue += item.noteAddValue / 100;
			break;
		}

		switch (item.letteryAddType) {
			case AdditionType.NUMBIC:
			ret.letteryNumicValue += item.letteryAddValue;
			break;
			case AdditionType.Rate:
			ret.letteryRateValue += item.letteryAddValue / 100;
			break;
		}
		
		switch (item.doubleAddType) {
			case AdditionType.NUMBIC:
			ret.doubleNumicValue += item.doubleAddValue;
			break;
			case AdditionType.Rate:
			ret.doubleRateValue += item.doubleAddValue / 100;
			break;
		}
	
		switch (item.privilegeAddType) {
			case AdditionType.NUMBIC:
			ret.privilegeNumicValue += item.privilegeAddValue;
			break;
			case AdditionType.Rate:
			ret.privilegeRateValue += item.privilegeAddValue / 100;
			break;
		}

		switch (item.resurrectionAddType) {
			case AdditionType.NUMBIC:
			ret.resurrectionNumicValue += item.resurrectionAddValue;
			break;
			case AdditionType.Rate:
			ret.resurrectionRateValue += item.resurrectionAddValue / 100;
			break;
		}

		switch (item.weaponForceAddType) {
			case AdditionType.NUMBIC:
			ret.weaponForceNumicValue += item.weaponForceAddValue;
			break;
			case AdditionType.Rate:
			ret.weaponForceRateValue += item.weaponForceAddValue / 100;
			break;
		}

	}
}
