/*
 * Central pet store that loads pet and passive-skill configs from files, keeps the shown pet id
 * and a backup id in PlayerUtils, and answers ownership, level and affordability questions through
 * ItemManager. Pets are addressed either by a small index or by an item id starting at
 * ItemID.PET_1, and most lookups accept both, adding PET_1 to values below it. LoadPetConfigList
 * fills two arrays with matching positions, one of configs and one of PetAttribute wrappers.
 * Inditialize (via LoadData) must run before any lookup, because PetCount and every search read
 * those arrays. Level, unlock and equip changes are reported through the public UnityEvents.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using ValbeVo;

/// <summary>
/// Equip change event; invoked with the new pet id first and the previous id second.
/// </summary>
public class OnPetEquipChangeEvent : UnityEvent<int, int>
{
}
public class OnPetUnlockEventHandler : UnityEvent<int>
{
}
/// <summary>
/// Singleton: Awake stores the instance and Start marks the GameObject as DontDestroyOnLoad, so
/// both SharedPetManager() and instance return the most recently awoken component.
/// </summary>
public class PetManager : MonoBehaviour
{
    public OnPetEquipChangeEvent mEquipChangeEvent = new OnPetEquipChangeEvent();
    [HideInInspector]
    public UnityEvent OnPetUpgradeEvent = new UnityEvent();
    [HideInInspector]
    public OnPetUnlockEventHandler OnPetUnlockEvent = new OnPetUnlockEventHandler();
    private const string PET_LEVEL_CONFIG_FILE_NAME = "petLevelCfg";
    private const string PETPASSIVESKILLCONFIG = "PetPassiveSkillCfg";
    public PetAttribute[] m_PetAttributeArr;
    protected static PetManager m_Instance = null;
    private int m_SelectedPetId = 0;
	private PetConfig[] m_PetConfigArr;
    public int[] PetShowOrderInPetUI;

    private bool isPetAtlasLoaded = false;
    /// <summary>
    /// Casting -1 means no download origin is set, so RefreshUIByDownloadPos matches no case until
    /// a caller assigns a real PayPosCustom value.
    /// </summary>
    public PayPosCustom PetDownloadPos = (PayPosCustom)(-1);

	public bool is_OnTrial = false;

    private Dictionary<int, PetPassiveSkillAttribute> m_PetPassiveSkillMap = new Dictionary<int, PetPassiveSkillAttribute>();
	//当前显示的宠物 为-1表示未选择 
	public int curPetId {
		// The id is stored as a string and parsed with int.Parse, defaulting to "-1", which means
		// no pet is shown.
		get{return int.Parse(PlayerUtils.GetString("showPetId","-1"));}
		set{
            //设置的宠物与当前不等，且设置的宠物有模型
			if(curPetId != value && IsPetHasModel(value) || value == -1){
			    int oldPetId = curPetId;
			    PlayerUtils.Save("showPetId",value.ToString());
				mEquipChangeEvent.Invoke(value,oldPetId);
                if(!is_OnTrial)
                    PetIDBackup = value;
			}
		}
	}
    
    public int PetIDBackup {
        get {
            return PlayerUtils.GetInt("showPetId_backup", -1);
        }
        set {
           
            // Writes only on change, so assigning the same id twice causes a single save.
            if (PetIDBackup != value) {
                PlayerUtils.Save("showPetId_backup", value);
            }
        }
    }

	//当前显示的宠物  需要ItemData
	public int getCurPetItemID(){
		return this.curPetId;
	}
	
	//设置显示宠物 
	public void setCurPetItemID(int itemID){
        this.curPetId = itemID;
	}
    /// <summary>
    /// 获取选中的宠物Id
    /// </summary>
    /// <returns></returns>
    public int GetSelectedPetId()
    {
        return this.m_SelectedPetId;
    }

    private void Awake()
    {
        m_Instance = this;
        PetDownloadPos = (PayPosCustom)(-1);
    }

    public int GetFightValue(int _Id)
    {
         PetAttribute p = GetPetAttribute(_Id);
         // fightValue is a comma list indexed by item level minus one. For example, "100,200,350"
         // at level 2 yields 200. The Item is fetched with _Id unchanged, while GetPetAttribute
         // also accepts an index.
         string[] pl =  p.m_Config.fightValue.Split(',');
         Item item = ItemManager.instance.GetItem(_Id);
         return int.Parse(pl[item.Level-1]);
    }

    public void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public int GetPetItemId(PetAttribute petAttr)
    {
        return GetPetItemId(petAttr.m_Config.m_PetId);
    }
    public Item GetPetItem(PetAttribute petAttr)
	{
		return GetPetItem(petAttr.m_Config.m_PetId);
	}
    public Item GetPetItem(int petId)
    {
        return ItemManager.instance.GetItem(GetPetItemId(petId));
    }

    public int TryConvertToPetId(int itemId) {
        // Maps an item id in [PET_1, PET_1 + 18) to index 0 to 17, for example PET_1 + 3 to 3, and
        // any other value to -1.
        if (itemId >= (int)ItemID.PET_1 && itemId < (int)ItemID.PET_1 + 18) {
            return itemId - (int)ItemID.PET_1;
        }
        return -1;
    }
    //获取宠物总数量
    public int getPetAttributeCount() {
        return m_PetAttributeArr.Length;
    }
    /// <summary>
    /// 获取当前宠物进化状态
    /// </summary>
    /// <returns></returns>
    public TypeItemState getItemState() {

        // Returns none when no pet is shown, max once the shown pet's level reaches getMaxLevel(),
        // and normal otherwise.
        if (getCurPetItemID() == -1) {
            return TypeItemState.none;
        }
        else
        {
            PetAttribute petAttribute=  GetPetAttribute(getCurPetItemID());
            if (petAttribute.m_Config.Iitem.Level < petAttribute.m_Config.getMaxLevel())
            {
                return TypeItemState.normal;
               
            }
            else {
                return TypeItemState.max;
            }
        }


    }
    /// <summary>
    /// 升级选中宠物
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int CurPetLevelUpTo(int level)
    {
        return PetLevelUpTo(GetSelectedPetId(), level);
    }

    public int PetLevelUpTo(int petId, int level)
    {
        // Normalizes an index to an item id before the Item and attribute lookups.
        petId = GetPetItemId(petId);
        Item item = SharedPetManager().GetPetItem(petId);
        PetAttribute pb = GetPetAttribute(petId);
        // Acts only when the requested level is above the current one, clamping it to m_MaxLevel.
        // Asking for level 9 with a max of 5 upgrades to 5. After the upgrade it fires
        // OnPetUpgradeEvent and then saves the attribute. The return value is the Level read from
        // the same Item object after those calls.
        if (item.Level < level)
        {
            if (level > pb.m_Config.m_MaxLevel)
            {

                ItemManager.instance.UpgradeItemTo(item.itemId, pb.m_Config.m_MaxLevel);
            }
            else
            {
                ItemManager.instance.UpgradeItemTo(item.itemId, level);
            }
            OnPetUpgradeEvent.Invoke();
            pb.Save();
        }
        return item.Level;
    }

  
    public bool isBuyVailable()
    {
        // True as soon as any pet with no copies owned is affordable. It checks fragment count,
        // then coin, then diamond, or accepts a config with no prices and no fragment id.
        // priceInMoney is checked only as part of that free test.
        foreach (PetAttribute pb in m_PetAttributeArr) {
            PayConfigItem configItem = PayConfigManager.getPayConfig(pb.m_Config.unlockPayConfigId);
         
            if (pb.m_Config.Iitem.Count <= 0)
            {


                #region 购买判断
                if (configItem.buyInFragmentId != -1)
                {
                    if (configItem.buyInFragmentId != -1)
                    {
                        Item item = ItemManager.instance.GetItem(configItem.buyInFragmentId);
                        if (item.Count >= configItem.priceInFragment)
                            return true;
                    }

                }

                if (configItem.priceInCoin > 0)
                {
                    Item item = ItemManager.instance.GetItem(ItemID.Coin);
                    if (item.Count >= configItem.priceInCoin)
                    {
                        if (item.Count >= configItem.priceInCoin)
                            return true;
                    }

                }


                if (configItem.priceInDiamond > 0)
                {
                    Item item = ItemManager.instance.GetItem(ItemID.Diamond);
                    if (item.Count >= configItem.priceInDiamond)
					   return true;

                }

                if (configItem.priceInDiamond == 0 && configItem.priceInMoney == 0 && configItem.priceInCoin == 0 && configItem.buyInFragmentId == -1)
                {
                    return true;
                }
                #endregion
            }
        
        }
        return false;
    }

    public bool isUpgradeVailable(PetAttribute pb)
    {
        if (pb.m_Config.Iitem.Level < pb.m_Config.maxLevel)
        {
            // Upgrade prices are taken from the pay config for the current level minus one. Checks
            // run in order: fragments, then a money price, which returns false, then coin,
            // diamond, and finally an entirely free config.
            PayConfigItem upgradeConfig = PayConfigManager.getPayConfig(pb.m_Config.getPayConfigIDUpgradeByLevel(pb.m_Config.Iitem.Level - 1));
           
            if (upgradeConfig.buyInFragmentId != -1)
            {
                Item item = ItemManager.instance.GetItem(upgradeConfig.buyInFragmentId);
                if (item.Count >= upgradeConfig.priceInFragment)
                    return true;
            }
            if (upgradeConfig.priceInMoney > 0)
            {
                //纯RMB购买 
                return false;
            }

            if (upgradeConfig.priceInCoin > 0)
            {
                Item item = ItemManager.instance.GetItem(ItemID.Coin);
                if (item.Count >= upgradeConfig.priceInCoin)
                {
                    return true;
                }
            }


            if (upgradeConfig.priceInDiamond > 0)
            {
                Item item = ItemManager.instance.GetItem(ItemID.Diamond);
                if (item.Count >= upgradeConfig.priceInDiamond)
                {
                    return true;
                }



            }

            if (upgradeConfig.priceInDiamond == 0 && upgradeConfig.priceInCoin == 0 && upgradeConfig.buyInFragmentId == -1&&upgradeConfig.priceInMoney==0)
            {
                return true;
            }
        }
        return false;
    }

    #region 宠物进化说明
    public string GetPetEvoDescription(int petId, int evoLevel)
    {
        string[] str = GetPetConfig(petId).m_DescriptionOnEvo.Split('$');
                
        // Evolution descriptions are '$'-separated and begin at evolution level 2. For example,
        // "a$b" gives "a" at level 2 and "b" at level 3. Level 1, and levels past the list, give
        // an empty string.
        if (evoLevel > 1 && evoLevel <= str.Length + 1)
        {
            return str[evoLevel - 2].Trim();
        }

        return string.Empty;
    }

    #endregion


    public void Inditialize() {
        LoadData();

		//当获取的宠物 是loacalData存的   则更改显示为备用
		if(curPetId>0){
			Item item = ItemManager.instance.GetItem(curPetId);
			if(item.Count<=0){
				curPetId  = PetIDBackup;
			}
		}
	}

    public void LoadData()
    {

        Debug.Log("LoadPetData");
        int isLoad = -1;
        // The saved flag is a string, and only "1" counts as loaded. If parsing fails, the value
        // is 0, so the result is false.
        int.TryParse(PlayerUtils.GetString("lyfisloadpet", "-1"), out isLoad);
        isPetAtlasLoaded = isLoad == 1;

        LoadPetConfigList();
        LoadPetPassiveSkill();

    }

    public void OnCfgUpgradeResult(string cfgName)
    {
        if (cfgName == PET_LEVEL_CONFIG_FILE_NAME)
        {
        }
    }


    public static PetManager SharedPetManager()
    {
        return m_Instance;
    }

    public static PetManager instance
    {
        get { return m_Instance; }
    }

    public bool IsPetAtlasLoad
    {
        get
        {
            return isPetAtlasLoaded;
        }
        set
        {
            isPetAtlasLoaded = value;
            // Persists as "1" or "0", the same form that LoadData parses back.
            PlayerUtils.Save("lyfisloadpet", value ? "1" : "0");
        }
    }

	public bool IsAllPetGot() {
		int count = PetCount;
		// Owning any copy of item 123 makes this true without checking individual pets.
		if (ItemManager.instance.GetItem(123).Count > 0) {
			return true;
		} else {
			for (int i = 0; i < count; i++) {
                if (ItemManager.instance.GetItem(ItemID.PET_1 + i).Count <= 0) {
					return false;
				}
			}
		}
		return true;
	}

    public bool IsAllGetPetInPetGift() {
        // Checks only the first PetCount - 1 pets in id order, leaving the last one out.
        int count = PetCount - 1;
        for (int i = 0; i < count; i++)
        {
            if (ItemManager.instance.GetItem(ItemID.PET_1 + i).Count <= 0)
            {
                return false;
            }
        }

        return true;
    }

    public int unGotPetNum()
    {
        int count = PetCount;
        int num = count;
        for (int i = 0; i < count; i++)
        {
            if (ItemManager.instance.GetItem(ItemID.PET_1 + i).Count > 0)
            {
                num = num - 1;
            }
        }

        return num;
    }
    

    public void UnlockPet(int petItemId)
    {
        // Adds the item only if the pet is not yet owned, but fires OnPetUnlockEvent in either
        // case.
        if (!GetPetAttribute(petItemId).m_Config.isGet())
        {
            ItemManager.instance.AddItem(petItemId);
        }

        OnPetUnlockEvent.Invoke(petItemId);
    }
    public void UnlockAllPet() {
        int count = PetCount;
        // Walks every pet id from PET_1, grants each missing one, and raises any pet below its
        // configured m_InitLevel to that level.
        for (int i = 0; i < count; i++) {
            Item item = ItemManager.instance.GetItem(ItemID.PET_1 + i);
			if (item.Count <= 0) {
				ItemManager.instance.AddItem (item.itemId);
			}
            PetAttribute pb = GetPetAttribute(item.itemId);
            if (item.Level < pb.m_Config.m_InitLevel){
                ItemManager.instance.UpgradeItemTo(item.itemId, pb.m_Config.m_InitLevel);
            }
        }
    }
    public bool isAllMaxGrade() {
        for (int i = 0; i < PetCount; i++) {
            Item item = ItemManager.instance.GetItem(ItemID.PET_1 + i);
            PetAttribute pb = GetPetAttribute(item.itemId);
            if (item.Level < pb.m_Config.m_MaxLevel){
                return false;
            }
        }
        return true;
    }
    //获取宠物配置
    public PetConfig GetPetConfig(int petId)
	{
        // Linear search after turning an index into an item id. Returns null when no config
        // matches.
        petId = GetPetItemId(petId);
        foreach(PetConfig pb in m_PetConfigArr){
            if (pb.m_PetId == petId)
            {
                return pb;
            }
                
        }
        return null;
	}
	public PetConfig getPetConfigByItemID(int petId){
		return this.GetPetConfig (petId);
	}
    public PetAttribute GetPetAttribute(int id) {
        // Same index-or-id normalization as GetPetItemId. Returns null if no attribute has the id.
        if (id < (int)ItemID.PET_1) {
            id += (int)ItemID.PET_1;
        }
        foreach (PetAttribute pb in m_PetAttributeArr)
        {
            if (pb.m_Config.m_PetId == id)
            {
                return pb;
            }
        }
        return null;
	}

	public PetAttribute getPetAttributeByItemID(int id){
		return this.GetPetAttribute (id);
	}

    /// <summary>
    /// Matches the config's own index field, which may differ from the id offset used by
    /// getPetIndex.
    /// </summary>
    public PetAttribute getPetAttributeByIndex(int index)
    {
        foreach (PetAttribute pb in m_PetAttributeArr)
        {
            if (pb.m_Config.index == index)
            {
                return pb;
            }
        }
        return null;
    }


	//从xml中加载宠物配置
	private void LoadPetConfigList()
	{
		List<PetConfig> lst = new List<PetConfig> ();

        bool loadSuc = FileUtil.loadConfig<List<PetConfig>>("petConfigList", ref lst);

		// Both arrays are sized from the loaded list, so position i in each refers to the same
		// pet.
		m_PetConfigArr = new PetConfig[lst.Count];
		m_PetAttributeArr = new PetAttribute[lst.Count];
		for (int i = 0; i < lst.Count; i++) {
			PetConfig pc = lst[i];
			m_PetConfigArr [i] = pc;
			pc.Init ();
			// m_StrExpByLevel is a comma list of integers. Convert.ToInt32 throws on any
			// non-numeric entry, such as a trailing comma.
			string[] expStrList = m_PetConfigArr [i].m_StrExpByLevel.Split (',');
			m_PetConfigArr [i].m_ExpByLevel = new int[expStrList.Length];
			for (int j = 0; j < expStrList.Length; j++) {
				m_PetConfigArr [i].m_ExpByLevel [j] = System.Convert.ToInt32 (expStrList [j]);
			}
            m_PetAttributeArr[i] = new PetAttribute(m_PetConfigArr[i]);                               
		}

	}






    public Item GetItemById(ItemID itemId)
    {
        return GetItemById((int)itemId);
    }

    public Item GetItemById(int itemId)
    {
        return ItemManager.instance.GetItem(itemId);
    }

    public void AddItem(Item item, int num = 1)
    {
        ItemManager.instance.AddItem(item.itemId, num);
    }

    public void AddItem(int itemId, int num = 1)
    {
        ItemManager.instance.AddItem(itemId, num);
    }

    public void AddItem(ItemID itemId, int num = 1)
    {
        ItemManager.instance.AddItem(itemId, num);
    }


    public bool UseItem(Item item, int num = 1)
    {
        return ItemManager.instance.UseItem(item.itemId, num);
    }

    public bool UseItem(ItemID itemId, int num = 1)
    {
        return ItemManager.instance.UseItem((int)itemId, num);
    }

    public bool UseItem(int itemId, int num = 1)
    {
        return ItemManager.instance.UseItem(itemId, num);
    }

    public Item CloneItem(int itemId, int num = 0)
    {
        return ItemManager.instance.CloneItem(itemId, num);
    }



    public int PetCount
    {
        get
        {
            return m_PetConfigArr.Length;
        }
    }

    public List<int> getNotBuyList()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < m_PetAttributeArr.Length; i++) {
            // Lists item ids of pets not yet owned that the server control also allows to be
            // shown.
            if (!m_PetAttributeArr[i].m_Config.isGet() && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.宠物, m_PetAttributeArr[i].m_Config.Iitem.itemId)) {
                list.Add(m_PetAttributeArr[i].m_Config.Iitem.itemId);
            }
        }
        return list;
    }

    public int getPetIndex(int petID){
        // Pure arithmetic offset from PET_1. GetPetIndex below reads the config index instead.
        return petID-(int)ItemID.PET_1;
    }

    public int GetPetIndex(int petID) {
        var n = GetPetAttribute(petID)    ;
        return n.m_Config.index;
    }

    public int getPetId(int index) {
        return index+(int)ItemID.PET_1;
    }

    public int GetPetId(int pIndex) {

        foreach (PetAttribute pb in  m_PetAttributeArr) {
            if (pb.m_Config.index == pIndex)
                return pb.m_Config.m_PetId;
        }

        // Falls back to the first pet's id when no config has this index.
        return (int)ItemID.PET_1;
    }

    //---------------------------------------------------------------------

    public int GetPetItemId(int petID) {
        // Values at or above PET_1 are treated as item ids. Smaller values are treated as indices,
        // so 2 becomes PET_1 + 2.
        if (petID >= (int)ItemID.PET_1)
        { 
            return petID;
        }

        return petID + (int)ItemID.PET_1;
    }

    public bool IsPetHasModel(int id)
    {
        GameModelHelper gmh = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PET_1);
        return gmh.HasModel(id);
    }

    /// <summary>
    /// A call with only an id binds to this overload, since C# prefers the candidate that needs no
    /// default arguments. Once the download finishes, a positive id refreshes the UI that started
    /// it.
    /// </summary>
    public void DownloadPet(int id)
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("请联网下载宠物!");
        }
        else if (!IsPetHasModel(id))
        {
            GameModelHelper gmh = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PET_1);
            gmh.DownloadAsset(id);
            DownloadModeUI.ShowDownloadProgress(gmh, delegate(int Id)
            {
                if (Id > 0)
                {
                    RefreshUIByDownloadPos(Id);
                }
            });
        }

    }

    public void DownloadPet(int id, CallBack_Void_I callback=null)
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("请联网下载宠物!");
        }
        else if (!IsPetHasModel(id))
        {
            GameModelHelper gmh = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PET_1);
            gmh.DownloadAsset(id);
            DownloadModeUI.ShowDownloadProgress(gmh, callback);
        }
    }

    private void RefreshUIByDownloadPos(int id)
    {
        // Only PET_UI reacts: while PetUI is active, the downloaded pet becomes the shown pet and
        // PetUI is told about the unlock.
        switch (PetDownloadPos)
        {
            case PayPosCustom.PET_UI:

                if (PetUI.instance != null && PetUI.instance.gameObject.activeInHierarchy)
                {
                    instance.curPetId = id;
                    PetUI.instance.OnPetUnlock(id);
                    
                }
                break;
            case PayPosCustom.PET_FREE_UNLOCK:
                break;
      

        }

    }
	//获得未拥有的宠物ID 列表
	public List<int> GetAllUnLockPet()
	{
		int count = PetCount;
		List<int> petIdList = new List<int>();
		for (int i = 0; i < count; i++)
		{
			// Despite the name, this collects item ids of pets the player owns no copies of.
			Item item = ItemManager.instance.GetItem((int)ItemID.PET_1 + i);
			if (item.Count <= 0)
			{
				petIdList.Add(item.itemId);

			}

		}
		return petIdList;

	}

	public int GetRandomUnlockPetAndHasModel()
	{
		
		List<int> petList = GetAllUnLockPet();
	
        int count = petList.Count;
        List<int> hasModelPetlist = new List<int>();

        for (int i = 0; i < count; i++)
        {
            if (IsPetHasModel(petList[i]))
            {
                hasModelPetlist.Add(petList[i]);
            }
        }

        int hasModelCount = hasModelPetlist.Count;
        // Random.Range with int bounds excludes the upper bound, so the index stays valid whenever
        // the list is non-empty. An empty list logs an error and returns PET_1.
        int randomNum = Random.Range(0, hasModelCount);
        if (hasModelCount > 0)
        {
            return hasModelPetlist[randomNum];
        }
        else
        {
            Debug.LogError("wrong");
            return (int)ItemID.PET_1;
        }
	}

    private void LoadPetPassiveSkill()
    {
        List<PetPassiveSkillAttribute> lst = new List<PetPassiveSkillAttribute>();


        FileUtil.loadConfig<List<PetPassiveSkillAttribute>>(PETPASSIVESKILLCONFIG, ref lst);

        // The map is not cleared first, so each petId may be added only once over the component's
        // lifetime. Dictionary.Add throws on a repeated key, whether from the file or from a
        // second load.
        if (lst != null && lst.Count > 0)
        {
            int count = lst.Count;
            for (int i = 0; i < count; i++)
            {
                lst[i].Init();
                m_PetPassiveSkillMap.Add(lst[i].petId, lst[i]);
            }
        }
    
    }

    public PetPassiveSkillAttribute GetPetPassiveSkillAttr(int _petId)
    {
        if (_petId < (int)ItemID.PET_1)
        {
            _petId += (int)ItemID.PET_1;
        }

        if (m_PetPassiveSkillMap.ContainsKey(_petId))
        {
            return m_PetPassiveSkillMap[_petId];
        }
        else
        {
            Debug.LogError("wrong " + _petId);
            return null;
        }
    }
    #region 根据产品提供的表格制作XML
    /// <summary>
    /// Editor context-menu tool that writes a single sample passive-skill entry to the same file
    /// that LoadPetPassiveSkill reads.
    /// </summary>
    [ContextMenu("创建宠物被动技能XML")]
    public void CreatPetPassiveSkillXML()
    {
        PetPassiveSkillAttribute p = new PetPassiveSkillAttribute();
        p.petId = (int)ItemID.PET_1;
        p.skillType = 1;
        p.skillData = "60";
        p.describe = "护盾";
        List<PetPassiveSkillAttribute> lst = new List<PetPassiveSkillAttribute>();
        lst.Add(p);
        FileUtil.writeConfigToFile<List<PetPassiveSkillAttribute>>(PETPASSIVESKILLCONFIG, lst);
    }



    /// <summary>
    /// Editor context-menu tool that writes two default PetConfig entries under the name
    /// "petconfig".
    /// </summary>
    [ContextMenu("创建表")]
    private void createConfig() {
		List<PetConfig> petLstConfig = new List<PetConfig> ();
		petLstConfig.Add (new PetConfig ());
        petLstConfig.Add(new PetConfig());

        FileUtil.writeConfigToFile<List<PetConfig>>("petconfig", petLstConfig);
    }

    #endregion
}
