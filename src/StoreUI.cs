/*
 * Lays out shop items from a config in pages of w×h slots, with a row of dots marking the current
 * page. Awake picks the config name by channel, loads it and places one slot per item. A later
 * update of that config reloads the items, hides spare slots, clamps the page and redraws the
 * dots. StartCoinAnim grants 50000 gold in small steps and blocks closing until it ends, and Show
 * opens the panel and stores a callback that runs on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;


public class StoreUI : MonoBehaviour
{
    private const string Name = "StorePanel";
    public Transform DragPanel;
    public int curColumnId;
    private int preColumnId;
    private int ColumnNum;
    public List<GameObject> storeItemList;
    public Transform parentTransform;
    public Transform upPos;
    public GameObject preButton;
    public GameObject nextButton;
    private List<StoreItemModel> items = new List<StoreItemModel>();
    public string SHOP_CFG_NAME = "shopCfg";
    public int width = 310;
    public int height = 315;
    public int w = 2;
    public int h = 3;
    private float upTime = 0;
    int target = 50000;
    int cur = 0;
    /// <summary>
    /// Set in Awake; Show uses it without a null check, so Awake must have run before Show.
    /// </summary>
    private static StoreUI instance;
    private CallBack_Void mOnClose;

    public static void Show(CallBack_Void onCloseCallback = null)
    {
        UIManager.instance.ShowPanel(Name, 5000);
        instance.init(onCloseCallback);
    }

    void init(CallBack_Void onCloseCallback)
    {
        DebugLog.SendPageLog(PageID.商店界面);
        mOnClose = onCloseCallback;
    }

    public static void StartCoinAnim()
    {
        if (instance != null && instance.gameObject.activeSelf)
        {
            instance.ShowCoinAnim();
        }
    }

    void Awake()
    {
        // Chosen before LoadConfig, which reads SHOP_CFG_NAME.
        if (GameDataManager.getCurrentChannel()== GameChannel.ZENRITIA_IPHONE)
        {
            SHOP_CFG_NAME = "shopCfg2";
        }

        instance = this;

        LoadConfig();

        curColumnId = 0;
        UpdateGoods();
    }

    private void LoadConfig()
    {
        List<StoreItemModel> _items = new List<StoreItemModel>();
        // OnConfigUpdateResult is passed as the callback. A null or empty list changes nothing, so
        // ColumnNum keeps its prior value.
        FileUtil.loadConfig(SHOP_CFG_NAME, ref _items, OnConfigUpdateResult);
        if (_items != null && _items.Count > 0)
        {
            items.Clear();
            items.AddRange(_items);

            // Page count is the ceiling of items over w*h: with 2×3 slots, 13 items give 3 pages
            // and 12 give 2.
            if (_items.Count % (w * h) > 0)
            {
                ColumnNum = _items.Count / (w * h) + 1;
            }
            else
            {
                ColumnNum = _items.Count / (w * h);
            }

            if (ColumnNum > 1)
            {
                preButton.SetActive(true);
                nextButton.SetActive(true);
            }
            else
            {
                preButton.SetActive(false);
                nextButton.SetActive(false);
            }

            OnInitStoreUI();
        }
    }


    public void OnConfigUpdateResult(string cfgName)
    {
        if (cfgName == SHOP_CFG_NAME)
        {
            LoadConfig();
            // Slots past the new item count are hidden, since the layout pass only touches indices
            // below it.
            for (int i = items.Count; i < storeItemList.Count; i++)
            {
                storeItemList[i].SetActive(false);
            }
            // Clamps the page into range; Mathf.Max keeps it at 0 when there are no pages.
            if (curColumnId > ColumnNum - 1)
            {
                curColumnId = Mathf.Max(0, ColumnNum - 1);
            }
            for (int i = 0; i < m_listNode.Count; i++)
            {
                m_listNode[i].gameObject.SetActive(i < ColumnNum);
            }
            UpdateGoods();
        }
    }

    /// <summary>
    /// Both branches redraw, so a click on the last page only refreshes the dots.
    /// </summary>
    public void NextBtnClick()
    {
        if (curColumnId < ColumnNum - 1)
        {
            preColumnId = curColumnId;
            curColumnId++;

            UpdateGoods();
        }
        else
        {
            UpdateGoods();
        }
    }

    public void PreBtnClick()
    {
        if (curColumnId > 0)
        {
            preColumnId = curColumnId;
            curColumnId--;

            UpdateGoods();
        }
        else
        {
            UpdateGoods();
        }
    }

    public List<UnityEngine.UI.Image> m_listNode;

    public float m_nodeInterval;

    public string m_nameChoose;
    public string m_nameChooseNot;

    private void UpdateGoods()
    {
        // Clones the first dot for each page beyond the existing ones, so m_listNode needs one
        // entry set up. Dots are centred on 0: with 3 pages and an interval of 40, start is 40 and
        // they sit at -40, 0 and 40, and the current page gets m_nameChoose.
        for (int i = 0; i < ColumnNum; i++)
        {
            if (i >= m_listNode.Count)
            {
                Image obj = Instantiate(m_listNode[0], Vector3.zero, Quaternion.identity);
                obj.transform.parent = m_listNode[0].transform.parent;
                obj.transform.localScale = m_listNode[0].transform.localScale;
                m_listNode.Add(obj);
            }

            ImageUtil.SetSprite(m_listNode[i], i == curColumnId ? m_nameChoose : m_nameChooseNot);

            float start = (ColumnNum - 1) *  m_nodeInterval/ 2;
            m_listNode[i].transform.localPosition = new Vector3(m_nodeInterval * i- start, 0);
        }
    }

    private void OnInitStoreUI()
    {
        StoreItemModel good;

        ShopItemUI controller;
        int length = items.Count;
        for (int i = 0; i < length; i++)
        {
            // Extra slots are cloned from the first one as needed.
            if (i >= storeItemList.Count)
            {
                GameObject obj = Instantiate(storeItemList[0], Vector3.zero, Quaternion.identity);
                storeItemList.Add(obj);
            }
            good = items[i];
            GameObject oj = storeItemList[i];
            oj.name = "good" + (i + 1);
            oj.SetActive(true);
            oj.transform.parent = parentTransform.transform;
            // With w=2, h=3, width 310 and height 315, item 7 is on page 1, column 1, so x =
            // upPos.x + 620 + 310 and y = upPos.y. Item 4 is on page 0, row 2, so x = upPos.x and
            // y = upPos.y - 630.
            float x = upPos.localPosition.x + (i / (w * h)) * w * width + (i % (w) * width);
            float y = upPos.localPosition.y - ((i % (w * h)) / 2) * height;
            oj.transform.localPosition = new Vector3(x, y, 0);
            oj.transform.localScale = Vector3.one;
            controller = oj.GetComponent<ShopItemUI>();
            controller.BindItem(good);
        }
    }

    private void DragIcon()
    {
        int tempColumnId = 0;
        if (DragPanel.localPosition.x > 0)
        {
            tempColumnId = 0;
        }
        else
        {
            tempColumnId = Mathf.Abs(Mathf.FloorToInt((DragPanel.localPosition.x + width * w * 0.5f) / width * w));
        }
        tempColumnId = tempColumnId > ColumnNum - 1 ? ColumnNum - 1 : tempColumnId;
        if (tempColumnId != curBoxId)
        {
            preBoxId = curBoxId;
            curBoxId = tempColumnId;
        }
    }

    private int preBoxId;
    private int curBoxId;

    private void AdjustIconsAfterDrag()
    {
        if (curColumnId != curBoxId)
        {
            preColumnId = curColumnId;
            curColumnId = curBoxId;
        }
    }

    public GameObject doubleCoinObj;

    public Image coinObj;

    public GameObject goldIcon;

    float iconwidth=650;

    public void ShowCoinAnim()
    {
        StartCoroutine("showDoubleCoin");

    }
    
    float p;

    public AnimationCurve aniCurve;

    int pre = 0;
    int add;
    int total = 0;
    /// <summary>
    /// Each step grants the rise in floor(50000 × curve value) since the last step, so the grants
    /// add up to the last value reached; p going from 0.10 to 0.12 grants 1000. Time rises by 0.005
    /// per 0.01 s wait, so the loop runs about 200 steps.
    /// </summary>
    IEnumerator showDoubleCoin()
    {
        // OnClose is ignored until the loop ends and canClose is set back.
        canClose = false;
        doubleCoinObj.SetActive(true);
        upTime = 0f;
        pre = 0;

        while (upTime < 1f)
        {
            upTime += 0.005f;
            p = Mathf.Clamp01(aniCurve.Evaluate(upTime));

            cur = Mathf.FloorToInt(target * p);
            add = cur - pre;
            pre = cur;
            total += add;
            ItemManager.instance.AddItem(ItemID.Item_GoldCoin, add);

            yield return new WaitForSeconds(0.01f);
        }

        Debug.Log(total);
        canClose = true;
        cur = 0;
        doubleCoinObj.SetActive(false);
    }

    bool canClose = true;

    private ItemID[] ids = new ItemID[] { ItemID.Item_Coupon, ItemID.Item_Coupon, ItemID.Item_Coupon, ItemID.Item_Coupon, ItemID.Item_GoldCoin, ItemID.Item_GoldCoin, ItemID.Item_GoldCoin };

    private int[] nums = new int[] { 20, 70, 180, 600, 10000, 30000, 60000 };

    /// <summary>
    /// Gated by canClose; onClose bypasses the gate.
    /// </summary>
    public void OnClose()
    {
        if (canClose)
            onClose();
    }

    public void onClose()
    {
        // The callback runs before the panel is hidden.
        if (mOnClose != null)
        {
            mOnClose();
        }

        UIManager.instance.HidePanel(Name, false);
    }


    public void BuyGood(GameObject good)
    {

    }
}
