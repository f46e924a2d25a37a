/*
 * Fetches promotion entries, converts each to a PromotionDataVO, downloads its icon, banner and
 * detail image, and hands out a random ready entry. In the editor the entries come from the
 * testData JSON string; elsewhere they come from GMGSDK.GetGamePromotionData through a callback.
 * Either path fills the private data array and then starts DownImg, which marks each entry isDone
 * once its three downloads have finished. GetPromontion picks only from entries that are done and
 * have the needed textures, so it returns null until that point. InitializeAll runs only while
 * Is_ShowPromotion is on, and isLoadData stops it from loading twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ValbeVo;

public class PromotionManager : MonoBehaviour
{
    private const int ERROR_COUNT = 3;

    public static PromotionManager instance;

    /// <summary>
    /// 是否显示 内推
    /// </summary>
    public bool Is_ShowPromotion
    {
        get
        {
            // Stored as 1 or 0; with no stored value it reads as off.
            return PlayerPrefs.GetInt("Is_ShowPromotion",0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("Is_ShowPromotion", value ? 1 : 0 );
        }
    }

    private void Awake()
    {
        instance = this;
        // Keeps this object, its data and its running coroutines across scene loads.
        DontDestroyOnLoad(this);
    }

    public void Initialize()
    {
        // Loads without checking Is_ShowPromotion or isLoadData, unlike InitializeAll.
        LoadData();
        CheckIsPromotion();
    }

    public void InitializeAll()
    {
        if (!Is_ShowPromotion)
            return;
        if(isLoadData)
            return;

        // Set before the request so a second call made while waiting returns early; it is cleared
        // only when the callback gets a null list, which allows a retry.
        isLoadData = true;
        if (Application.isEditor)
        {
            LoadDataCallback2(testData);
        }
        else
        {
            GMGSDK.GetGamePromotionData(false,1, delegate(List<GameShowData> _list) { 
                if(_list == null)
                {
                    isLoadData = false;
                }
                LoadDataCallback(_list);
                Debug.LogError("Initilize All! _list.Count = " + (_list == null ? 0 : _list.Count));
            });
        }
    }

    /// <summary>
    /// 检测是否需要推广
    /// </summary>
    public bool CheckIsPromotion()
    {
        return Is_ShowPromotion;
    }

    public void LoadData()
    {
        if (Application.isEditor)
        {
            LoadDataCallback2(testData);
        }
        else
        {

            GMGSDK.GetGamePromotionData(true, 0, LoadDataCallback);
        }
    }
    private void LoadDataCallback(List<GameShowData> _list)
    {
        // A null or empty list leaves data as it was and starts no downloads.
        if (_list != null && _list.Count > 0)
        {
            int num = _list.Count;
            data = new PromotionDataVO[num];
            for (int i = 0; i < num; i++)
            {
                PromotionDataVO vo = new PromotionDataVO();
                vo.id = _list[i].id;
                vo.title = _list[i].title;
                vo.description = _list[i].description;
                vo.download_link = _list[i].downloadUrl;
                vo.icon = _list[i].icon;
                vo.img = _list[i].img;
                vo.banner = _list[i].banner;
                vo.clickEvent = _list[i].clickEvt;
                data[i] = vo;
            }
            // Started only after every slot is filled, because DownImg walks the whole array.
            StartCoroutine(DownImg());
        }
        else
        {
            Debug.LogError("wrong");
        }
    }

    private void LoadDataCallback2(string dataStr)
    {
        if(string.IsNullOrEmpty(dataStr))
        {
            Debug.LogError("内推数据为空");
            return;
        }

        // MiniJSON turns a JSON array into a List<object> of Dictionary<string, object>, so the
        // casts expect a top-level array of objects.
        var _list = (List<object>)MiniJSON.Json.Deserialize(dataStr);
        if(_list == null || _list.Count == 0)
        {
            Debug.LogError("内推数据为空");
            return;
        }
        // Drops random entries until at most two remain; for example, 5 entries take three
        // removals.
        while(_list.Count > 2)
            _list.RemoveAt(UnityEngine.Random.Range(0, _list.Count));
        data = new PromotionDataVO[_list.Count];
        for (int i = 0; i < _list.Count; i++)
        {
            var dic = (Dictionary<string, object>)_list[i];
            PromotionDataVO vo = new PromotionDataVO();
            // Values are read by key, so an entry missing any of these keys throws.
            vo.id = int.Parse(dic["id"].ToString());
            vo.title = dic["title"].ToString();
            vo.description = dic["description"].ToString();
            vo.download_link = dic["download_link"].ToString();
            vo.icon = dic["icon"].ToString();
            vo.img = dic["img"].ToString();
            vo.banner = dic["banner"].ToString();
            data[i] = vo;
        }

        StartCoroutine(DownImg());
    }

    public void OpenUrl(PromotionPos pos , PromotionDataVO vo)
    {
        if (vo == null) return;
        // In the editor the alert is shown and clickEvent is still invoked.
        if (Application.isEditor)
        {
            UIManager.instance.showAlertTip("测试内推打开: " + pos);
        }

        vo.clickEvent((int)pos);
    }

    private IEnumerator DownImg()
    {
        for (int i = 0; i < data.Length; i++)
        {
            var vo = data[i];
            // Tries up to three times and accepts only an error-free texture wider than 32 pixels.
            // A failed request is disposed, while a kept one is not, because its texture is in
            // use.
            for (int k = 0; k < 3; k++)
            {
                var _www = new WWW(vo.icon);
                yield return (_www);
                if (string.IsNullOrEmpty(_www.error))
                {
                    if (_www.texture != null && _www.texture.width > 32)
                    {
                        vo.iconTexture = _www.texture;
                        break;
                    }
                }
                _www.Dispose();
                _www = null;
            }
         
            
            for (int k = 0; k < 3; k++)
            {
                var _www = new WWW(vo.banner);
                yield return (_www);
                if (string.IsNullOrEmpty(_www.error))
                {
                    if (_www.texture != null && _www.texture.width > 32)
                    {
                        vo.bannerTexture = _www.texture;
                        break;
                    }
                }
                _www.Dispose();
                _www = null;
            }
          
            
            for (int k = 0; k < 3; k++)
            {
                var _www = new WWW(vo.img);
                yield return (_www);
                if (string.IsNullOrEmpty(_www.error))
                {
                    if (_www.texture != null && _www.texture.width > 32)
                    {
                        vo.imgTexture = _www.texture;
                        break;
                    }
                }
                _www.Dispose();
                _www = null;
            }
            // Set even if every attempt failed, so textures may stay null; GetPromontion checks
            // each one.
            vo.isDone = true;
        }
    }

    public void StartDownImg(PromotionDataVO tempData, Action call = null)
    {
        StartCoroutine(DownImgLater(tempData,call));
    }

    public  IEnumerator DownImgLater(PromotionDataVO tempData, Action call = null)
    {
        // Replaces data with one empty slot, so GetPromontion finds no candidate afterwards;
        // tempData is filled in place and kept in dataVO.
        data = new PromotionDataVO[1];
        var vo = tempData;
        dataVO = tempData;
        for (int k = 0; k < 3; k++)
        {
            var _www = new WWW(vo.icon);
            yield return (_www);
            Debug.LogError(" error "+_www.error+"icon " + vo.icon);
            if (string.IsNullOrEmpty(_www.error))
            {
                if (_www.texture != null && _www.texture.width > 32)
                {
                    vo.iconTexture = _www.texture;
                    // The callback can fire up to three times, once for each texture that loads.
                    if (call != null)
                    {
                        call();
                    }
                    Debug.LogError("获取到贴图：" + vo.icon);
                    break;
                }
            }
           
            _www.Dispose();
            _www = null;
        }

        for (int k = 0; k < 3; k++)
        {
            var _www = new WWW(vo.banner);
            yield return (_www);
            Debug.LogError(" error " + _www.error + "Banner " + vo.banner);
            if (string.IsNullOrEmpty(_www.error))
            {
                if (_www.texture != null && _www.texture.width > 32)
                {
                    vo.bannerTexture = _www.texture;
                    if (call != null)
                    {
                        call();
                    }
                    Debug.LogError("获取到banner"+vo.banner);
                    break;
                }
            }
            _www.Dispose();
            _www = null;
        }

        for (int k = 0; k < 3; k++)
        {
            var _www = new WWW(vo.img);
            yield return (_www);
            Debug.LogError(" error " + _www.error + "Banner " + vo.img);
            if (string.IsNullOrEmpty(_www.error))
            {
                if (_www.texture != null && _www.texture.width > 32)
                {
                    vo.imgTexture = _www.texture;
                    if (call != null)
                    {
                        call();
                    }
                    Debug.LogError("获取到img" + vo.img);
                    break;
                }
            }
            _www.Dispose();
            _www = null;
        }
        vo.isDone = true;
    }

    /// <summary>
    /// 得到随机图片 数据
    /// </summary>
    public PromotionDataVO GetPromontion(PromotionType type,bool hasDetail)
    {
        
        if (data == null || data.Length == 0) return null;
        // The list is reused between calls, so stale indices are cleared first.
        randomList.Clear();

        for (int i = 0; i < data.Length; i++)
        {
            var vo = data[i];
            if (vo == null || !vo.isDone) continue;
            bool isOk = false;
            // Any other type leaves isOk false, so such a request never selects an entry.
            if (type == PromotionType.ICON)
            {
                isOk = vo.iconTexture != null;
            }
            else if (type == PromotionType.BANNER)
            {
                isOk = vo.bannerTexture != null;
            }

            if (isOk)
            {
                // With hasDetail, the detail image must also have loaded.
                if (hasDetail)
                    isOk = vo.imgTexture != null;
            }

            if (isOk)
                randomList.Add(i); 
        }

        if (randomList.Count > 0)
        {
            int random = 0;

            if (randomList.Count == 1)
            {
                random = randomList[0];
            }
            else
            {
                // The upper bound of the integer Range is exclusive; for candidates [0, 2], it
                // yields position 0 or 1, which maps to entry 0 or 2.
                random = randomList[UnityEngine.Random.Range(0, randomList.Count)];
            }

            return data[random];
        }
        return null;
    }

    [ContextMenu("输出Data")]
    public void LogTestData()
    {
        if (data == null || data.Length == 0)
        {
            return;
        }
        for (int i = 0; i < data.Length; i++)
        {
            var vo = data[i];
        }
    }

    bool isLoadData = false;
    private List<int> randomList = new List<int>();
    private PromotionDataVO[] data;
    private PromotionDataVO dataVO;

    public string testData = "[{\"id\":\"12\",\"title\":\" PUSH COC\",\"description\":\"PUSH11111\",\"download_link\":\"com.supercell.clashofclans\",\"icon\":\"http://images.cdn.example/images/ads/59672a237c17b.jpg\",\"screen\":1,\"url_scheme\":\"com.example.runner4\",\"img\":\"http://images.cdn.example/images/ads/59672a2376270.jpg\",\"banner\":\"http://avatars.example:888/touxiang/2014/06/12/15/20140612151819125912.jpg\"}]";
}
