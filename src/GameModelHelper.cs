using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 加载游戏模型：本地资源、缓存或下载的资源包；
/// </summary>
public class GameModelHelper : MonoBehaviour
{
    /// <summary>
    /// Keys are the item id as a decimal string, plus "id_1" and "id_2" for variants. A null value
    /// counts as absent in HasModel.
    /// </summary>
    protected Dictionary<string, GameObject> m_dicModel = new Dictionary<string, GameObject>();

    /// <summary>
    /// Keyed by absolute item id, that is start id plus index.
    /// </summary>
    protected Dictionary<int, SkeletonDataAsset> m_dicSkeleton = new Dictionary<int, SkeletonDataAsset>();

    /// <summary>
    /// One helper per start id. Awake uses Add, which throws if two helpers register the same start
    /// id.
    /// </summary>
    private static Dictionary<ItemIDCustom, GameModelHelper> m_dicHelper = new Dictionary<ItemIDCustom, GameModelHelper>();

    public string prefabPathName;

    public string modelPath;

    public string defaultModelPath;

    /// <summary>
    /// Number of items sharing the start item's tag. Loops treat ids from start to start+count-1 as
    /// this helper's group.
    /// </summary>
    private int m_count;

    public string assetBundleFileName;
    public ItemIDCustom m_itemIDStart;

    /// <summary>
    /// The latest WWW request, kept so that CancelDownLoadAsset can dispose it.
    /// </summary>
    public WWW m_assetFromWWW;
    protected GameObject m_prefab;
    public GameObject m_giftprefab;
    public string m_stringSpine;

    private CallBack_Void_I m_callback;
    public string m_giftFileName;

    public string getPrefabPath()
    {
        return prefabPathName;
    }

    /// <summary>
    /// The format argument is a 1-based index relative to m_itemIDStart. For a start of 300, itemID
    /// 302 gives "3", and with prefix 2 it gives "3_2".
    /// </summary>
    public string getModelPath(int itemID,int prefix=0)
    {   
        if (prefix == 0)
        {
            return  string.Format(modelPath, itemID + 1 - (int)m_itemIDStart);
        }
        else
        {
            return string.Format(modelPath, (itemID + 1 - (int)m_itemIDStart)+"_"+prefix);
        }
    }
    public string getDefaultModelPath()
    {
        return defaultModelPath;
    }

    /// <summary>
    /// Defaults to 1 when nothing is saved. The version is the cache version given to
    /// LoadFromCacheOrDownload, so raising it makes the next request fetch the bundle again.
    /// </summary>
    public int getVersionByItemID(int itemID)
    {
        return PlayerUtils.GetInt("model_asset_version_" + itemID,1);
    }

    public void addVersionByItemID(int itemID)
    {
        int _number =  getVersionByItemID(itemID);
        PlayerUtils.Save("model_asset_version_" + itemID, _number+1);
    }

    public int getCount()
    {
        return m_count;
    }

    public string getAssetBundleFileName(int itemID)
    {
        return string.Format(assetBundleFileName, itemID +1- (int)m_itemIDStart);
    }

    /// <summary>
    /// The last '/'-separated segment of the base model path, used as the asset name inside the
    /// bundle.
    /// </summary>
    public string getModelFrontName(int itemID)
    {
        string front = getModelPath(itemID);
        string[] arr = front.Split('/');
        return arr[arr.Length - 1];
    }

    public int getItemIDStart()
    {
        return (int)m_itemIDStart;
    }

    /// <summary>
    /// Any earlier listener is dropped first, so at most one callback is held at a time.
    /// </summary>
    public void addListener(CallBack_Void_I callback)
    {
        m_callback = null;
        m_callback += callback;
    }

    public void removeListener(CallBack_Void_I callback)
    {
        m_callback -= callback;
    }

    private void initCount()
    {
        List<Item> listItem = ItemManager.instance.getItemsByTag(ItemManager.instance.GetItem((int)m_itemIDStart).tag);
        m_count = listItem.Count;
    }


    /// <summary>
    /// 加载一个模型；
    /// </summary>
    public void Start()
    {
        initCount();
        // Manually passes true, so after every missing bundle has been downloaded, m_dicModel is
        // cleared again.
        switch (m_loadType)
        {
            case TypeLoad.Intelligent:
                InitModels();
                break;
            case TypeLoad.Manually:
                DownloadAllAssetWithClear(true);
                break;
        }
    }

    public string getGiftFileName()
    {
        return m_giftFileName;
    }

    public static Dictionary<ItemIDCustom, GameModelHelper> getDictionary()
    {
        return m_dicHelper;
    }

    public bool HasModel(int itemID)
    {
        // Both conditions are needed: Resources and cache loads may store null entries.
        return m_dicModel.ContainsKey(itemID + "") && m_dicModel[itemID + ""] != null;
    }
    /// <summary>
    /// For each index, loads the base path and the "_1" and "_2" variants. With a start of 300 and
    /// index 5, the keys are "305", "305_1" and "305_2". Resources.Load returns null for a missing
    /// asset, so those entries stay null. The empty catch swallows errors such as a duplicate key
    /// from Add.
    /// </summary>
    private void initModelLocal()
    {
        for (int i = 0; i < getCount(); i++)
        {
            string keyID = "";
            for (int j=0;j<3; j++)
            {
                try
                {
                    GameObject gameobj = Resources.Load<GameObject>(getModelPath(i +(int)(m_itemIDStart),j));
                    keyID = j == 0 ? (getItemIDStart() + i).ToString() : getItemIDStart() + i + "_" + j;
                    m_dicModel.Add(keyID, gameobj);
                }
                catch (Exception)
                {
                }
            }


            if (string.IsNullOrEmpty(m_stringSpine) == true)
                continue;
            try
            {
                
                // Skeleton paths also use a 1-based index, while the key is the absolute id.
                SkeletonDataAsset skeletonDataAsset = Resources.Load<SkeletonDataAsset>(string.Format(m_stringSpine, i+1));
                m_dicSkeleton.Add(getItemIDStart() + i , skeletonDataAsset);
            }
            catch (Exception)
            {
                Debug.LogError("加载 Version " + m_itemIDStart + " Skeleton " + string.Format(m_stringSpine,i+1));
            }
        }
    }

    /// <summary>
    /// Loads only bundles already cached at their current version; nothing new is downloaded here.
    /// Items that already hold a non-null model from Resources are skipped.
    /// </summary>
    private IEnumerator initModelCacheOrWWW()
    {
        
        for (int i = 0; i < getCount(); i++)
        {
            int itemID = getItemIDStart() + i;

            string fileName = getAssetBundleFileName(itemID);

            if (HasModel(itemID) == true)
                continue;

            if (Caching.IsVersionCached(fileName, getVersionByItemID(itemID)))
            {
                WWW www = WWW.LoadFromCacheOrDownload(fileName,getVersionByItemID(itemID));
                m_assetFromWWW = www;
                yield return www;
                
                if (string.IsNullOrEmpty(www.error) && www.assetBundle != null)
                {
                    if (!m_dicModel.ContainsKey(itemID.ToString()))
                    {
                        m_dicModel.Add(itemID.ToString(), null);
                    }
                    m_dicModel[itemID.ToString()] = www.assetBundle.LoadAsset<GameObject>(getModelFrontName(itemID));
                }
                else
                {
                    Debug.LogError("LoadFromCache ------->" + fileName + " Error. " + www.error);
                }
            }
        }
    }

    public void InitModels()
    {
        StartCoroutine("InitModels1");
    }

    IEnumerator InitModels1()
    {
        // Order: clear, load the wrapper and gift prefabs, load from Resources, then start a
        // separate coroutine for cached bundles. UnloadUnusedAssets therefore runs before those
        // bundle loads finish.
        m_dicModel.Clear();

        if (!string.IsNullOrEmpty(getPrefabPath())) m_prefab = Resources.Load<GameObject>(getPrefabPath());

        if (!string.IsNullOrEmpty(getGiftFileName()) && m_giftprefab == null)
        {
            m_giftprefab = Resources.Load<GameObject>(getGiftFileName());
        }

        initModelLocal();

        StartCoroutine(initModelCacheOrWWW());

        Resources.UnloadUnusedAssets();

        yield return null;
    }

    /// <summary>
    /// Returns a clone of the first gift prefab found in the registry's enumeration order, or null
    /// if no helper has one.
    /// </summary>
    public static GameObject loadModelGift()
    {
        foreach (var _pair in m_dicHelper)
        {
            if (_pair.Value.m_giftprefab != null)
            {
                return Instantiate(_pair.Value.m_giftprefab);
            }
        }
        return null;
    }

    public void DownloadAsset(int itemID)
    {

        // Started by name so that StopCoroutine("Download") in CancelDownLoadAsset can stop it.
        StartCoroutine("Download", itemID);
    }

    public int getLoadCount()
    {
        return m_loadCount;
    }

    public TypeLoad m_loadType;

    /// <summary>
    /// m_loadCount counts each attempted download, whether it succeeds or fails, and skips items
    /// already loaded. It can serve as progress against getCount.
    /// </summary>
    private IEnumerator DownloadAllAsset1(bool isClear)
    {
        m_loadCount = 0;

        for (int i=0;i<getCount();i++)
        {
            if (HasModel(getItemIDStart() + i))
                continue;
            yield return Download(getItemIDStart() + i);
            ++m_loadCount;
        }
        if (isClear)
        {
            m_dicModel.Clear();
        }
    }

    public void DownloadAllAssetWithClear(bool isClear = false)
    {
        StartCoroutine("DownloadAllAsset1",isClear);
    }
    int m_loadCount;

    public void Awake()
    {
        m_dicHelper.Add(m_itemIDStart, this);

        // Keeps the helper, and so its loaded models, across scene loads.
        DontDestroyOnLoad(this);
    }

    public static GameModelHelper getGameModelHelperByItemIDStart(ItemIDCustom id)
    {
        // The indexer throws KeyNotFoundException when no helper registered that start id.
        return m_dicHelper[id];
    }

	/// <summary>
	/// An itemID below the start is treated as a relative index: with a start of 300, 5 becomes
	/// 305. A loaded model is wrapped according to the item's tag; otherwise a preview sprite is
	/// chosen by tag. defaultObj is always null.
	/// </summary>
	public ModelInfoItem loadModle(int itemID,bool nextLevel=false,int EggStatePrefix=0)
    {
        ModelInfoItem modelInfo = new ModelInfoItem();
        if (itemID < (int)m_itemIDStart)
        {
            itemID += (int)m_itemIDStart;
        }
        Item item = ItemManager.instance.GetItem((ItemID)itemID);
        if (HasModel(itemID))
        {
            GameObject model;
            GameObject go;
            #region 加货模型资源
            switch (item.tag)
            {
                // For role, pet, rider and weapon, m_prefab must be set, because only the default
                // case checks it. The wrapper receives Init with an index relative to its base.
                case "role":
                    model = Instantiate(m_dicModel[itemID + ""]);
                    
                    go = Instantiate(m_prefab);
                    model.transform.parent = go.transform;
                    model.transform.localPosition = Vector3.zero;
                    modelInfo.modelObj = go;
                    model.name = "PlayerModel";
                    model.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
                    go.SendMessage("Init", (itemID - (int)m_itemIDStart), SendMessageOptions.DontRequireReceiver);
                    break;
                case "pet":
                    // Values above 2 fall back to variant 1, and 0 uses the base key; HasModel
                    // checked only the base key, so a missing variant falls back to the base key.
                    if (EggStatePrefix > 2)
                        EggStatePrefix = 1;
                    // For id 305 and prefix 2 the key is "305_2"; prefix 5 becomes 1 and gives
                    // "305_1".
                    string petID = EggStatePrefix == 0 ? itemID + "" : itemID + "" + "_"+ EggStatePrefix;
                    if (!m_dicModel.ContainsKey(petID) || m_dicModel[petID] == null)
                        petID = itemID + "";
                    model = Instantiate(m_dicModel[petID]);

                    go = Instantiate(m_prefab);
                    model.transform.parent = go.transform;
                    model.transform.localPosition = Vector3.zero;
                    modelInfo.modelObj = go;
                    model.name = "Pet";
                    // Pet, rider and weapon wrappers use indexes relative to their own
                    // ItemIDCustom base. UpdateSkin receives the item level, plus one when
                    // nextLevel is true.
                    go.SendMessage("Init", (itemID - (int)ItemIDCustom.Pet), SendMessageOptions.DontRequireReceiver);
                    if (nextLevel)
                        go.SendMessage("UpdateSkin", item.Level + 1, SendMessageOptions.DontRequireReceiver);
                    else
                        go.SendMessage("UpdateSkin", item.Level, SendMessageOptions.DontRequireReceiver);
                    break;
                case "rider":
                    model = Instantiate(m_dicModel[itemID + ""]);
                    
                    go = Instantiate(m_prefab);
                    model.transform.parent = go.transform;
                    model.transform.localPosition = Vector3.zero;
                    modelInfo.modelObj = go;

                    model.name = "Driver";

                    go.SendMessage("Init", (itemID - (int)ItemIDCustom.Rider), SendMessageOptions.DontRequireReceiver);
                    if (nextLevel)
                        go.SendMessage("UpdateSkin", item.Level + 1, SendMessageOptions.DontRequireReceiver);
                    else
                        go.SendMessage("UpdateSkin", item.Level, SendMessageOptions.DontRequireReceiver);
                    break;
                case "weapon":
                    model = Instantiate(m_dicModel[itemID + ""]);
                    
                    go = Instantiate(m_prefab);
                    model.transform.parent = go.transform;
                    model.transform.localPosition = Vector3.zero;
                    modelInfo.modelObj = go;

                    model.name = "Weapon";

                    go.SendMessage("Init", (itemID - (int)ItemIDCustom.Weapon), SendMessageOptions.DontRequireReceiver);
                    if (nextLevel)
                        go.SendMessage("UpdateSkin", item.Level + 1, SendMessageOptions.DontRequireReceiver);
                    else
                        go.SendMessage("UpdateSkin", item.Level, SendMessageOptions.DontRequireReceiver);
                    break;
                default:
                    // Without a wrapper prefab, the bare model clone itself is returned as
                    // modelObj.
                    model = Instantiate(m_dicModel[itemID + ""]);

                    model.name = "Model";

                    go = null;
                    if (m_prefab)
                    {
                        go = Instantiate(m_prefab);
                        modelInfo.modelObj = go;
                        model.transform.parent = go.transform;
                        model.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        modelInfo.modelObj = model;
                    }
                    break;
            }
            #endregion
        }
        else
        {
            // Sprite numbers are 1-based relative to the tag's base. Other tags leave both
            // spriteObj and modelObj unset.
            switch (item.tag)
            {
                case "role":
                    modelInfo.spriteObj = Resources.Load<Sprite>("Players/playerpic/player_" + (itemID - (int)ItemIDCustom.Role + 1));
                    break;
                case "pet":
                    modelInfo.spriteObj = Resources.Load<Sprite>("Pets/petpic/pet_" + (itemID - (int)ItemIDCustom.Pet + 1));
                    break;
                case "rider":
                    modelInfo.spriteObj = Resources.Load<Sprite>("Drivers/driverpic/Driver_" + (itemID - (int)ItemIDCustom.Rider + 1));
                    break;
                case "weapon":
                    modelInfo.spriteObj = Resources.Load<Sprite>("Weapon/WeaponPic/weapon_" + (itemID - (int)ItemIDCustom.Weapon + 1));
                    break;
            }
        }
        modelInfo.defaultObj = null;
        return modelInfo;
    }

    /// <summary>
    /// On success the model is stored and the listener gets itemID. A bundle that is null gets -1.
    /// An error also gets -1, and while the payment SDK reports internet, the version is raised so
    /// the next attempt fetches again.
    /// </summary>
    IEnumerator Download(int itemID)
    {
        WWW www = WWW.LoadFromCacheOrDownload(getAssetBundleFileName(itemID),getVersionByItemID(itemID));
        m_assetFromWWW = www;

        yield return www;

        if (www!=null && string.IsNullOrEmpty(www.error))
        {
            if (www.assetBundle == null)
            {
                if (m_callback != null)
                {
                    m_callback(-1);
                }
            }
            else
            {
                if (!m_dicModel.ContainsKey(itemID.ToString()))
                {
                    m_dicModel.Add(itemID.ToString(), null);
                }
                m_dicModel[itemID.ToString()] = www.assetBundle.LoadAsset<GameObject>(getModelFrontName(itemID));
                Resources.UnloadUnusedAssets();

                if (m_callback != null)
                {
                    m_callback(itemID);
                }
            } 
        }
        else
        {
            if (PaymentManager.instance.paymentSdk.isHaveInternet == true)
            {
                addVersionByItemID(itemID);
            }
            if (m_callback != null)
            {
                m_callback(-1);
            }
            Debug.Log("loadFormCache -----> " + getAssetBundleFileName(itemID) + " Error. " + www);
        }
    }

    /// <summary>
    /// Requires at least one request to have been made, since it disposes m_assetFromWWW directly.
    /// </summary>
    public void CancelDownLoadAsset()
    {
        m_assetFromWWW.Dispose();
        StopCoroutine("Download");
        StopCoroutine("DownloadAllAsset1");
    }

    /// <summary>
    /// True only when every id in the group has a non-null model; also true when the count is 0.
    /// </summary>
    public bool isAllLoaded()
    {
        for(int i = 0; i < getCount(); i ++)
        {
            if(!HasModel((getItemIDStart()+i))){
                return false;
            }
        }
        return true;
    }

    public SkeletonDataAsset loadSkeletonByItemID(int itemID)
    {

        // Returns null for ids without an entry. A stored entry may also be null when
        // Resources.Load found nothing.
        if (m_dicSkeleton.ContainsKey(itemID))
        {
            
            return m_dicSkeleton[itemID];

        }
        else
        {
            return null;
        }
    }

    public Dictionary<string, GameObject> getAllModel()
    {
        // Returns the live dictionary, so a caller's changes affect HasModel and loadModle.
        return m_dicModel;
    }
}
