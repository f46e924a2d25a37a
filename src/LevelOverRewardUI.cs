/*
 * Shows a reward popup for a list of items. Each count is scaled as (int)(Count * rate + number),
 * and the same formula is used when the items are granted, so the count shown matches the count
 * given. Row widgets come from a static pool of LevelRewardItemUI that persists across openings;
 * unused entries are hidden. OnCollect adds the items to the inventory and hides the panel unless
 * an Animation is assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelOverRewardUI : MonoBehaviour
{
    public const string Name = "LevelOverRewardUI";

    /// <summary>
    /// Static pool, so widgets created for a long list are reused by later, shorter ones.
    /// </summary>
    static List<LevelRewardItemUI> scripts = new List<LevelRewardItemUI>();
    float itemWidth = 160;
    private List<Item> rewards = new List<Item>();
    public static LevelOverRewardUI instnce;
    public GameObject objRewardModel;
    public Animation anima;
    private CallBack_Void onCloseEvt;

    public Transform tranRwardContainer;
    public GameObject vipSprite;
    public Button btnVIP;
    public Button btnGet;
    public BoxCollider colliderFull;
    public Vector3 posRight;

    bool showWord;

    bool isFinal;

    private float m_rate;
    private float m_number;
    void Awake()
    {
        instnce = this;
    }
    
        

    public static void Show(List<Item> drops,CallBack_Void evt,bool final,float rat,float num,int type = 0 , bool showWord = true)
    {
        int z = UIManager.instance.GetTopPanelZ() + 1000;
        UIManager.instance.ShowPanel(Name,z);
        instnce.ShowPage(drops, evt,final,rat,num);
        // showWord is set after ShowPage and is only read in OnCollect.
        instnce.showWord = showWord;
    }
    private float lastTime;
    public void ShowPage(List<Item> drops, CallBack_Void evt, bool final , float rat , float num)
    {
        this.onCloseEvt = evt;
        this.isFinal = final;
        m_rate = rat;
        m_number = num;
        CheckButtons();
        lastTime = 0;
        this.rewards = drops;

        int count = rewards.Count;
        LevelRewardItemUI luiu;
        for (int i = 0; i < count; i++)
        {
            Item drop = rewards[i];
            Item ite = ItemManager.instance.GetItem(drop.itemId);
            GameObject obj;
            if (scripts.Count > i)
            {
                luiu = scripts[i];
            }
            else
            {
                obj = Instantiate(objRewardModel);
                obj.transform.parent = tranRwardContainer;
                obj.transform.localScale = Vector2.one;
                luiu = obj.GetComponent<LevelRewardItemUI>();
                scripts.Add(luiu);
            }
            string spriteName = ite.spriteName;
            // Centres the row on x = 0; for example, 3 items sit at -160, 0 and 160, and 2 items
            // sit at -80 and 80. With rate 1.5 and number 0, a count of 5 shows as 7.
            luiu.Show(spriteName, (int)(drop.Count*m_rate+m_number), new Vector3(itemWidth * (i - (count - 1) / 2f), 0, 0));
        }
        for (int i = count; i < scripts.Count; i++)
        {
            scripts[i].gameObject.SetActive(false);
        }
    }
    void CheckButtons()
    {
        colliderFull.enabled = true;
        btnVIP.gameObject.SetActive(false);
            btnGet.gameObject.transform.localPosition = Vector3.zero;
    }
    public void OnClose()
    {
    }
    public void OnVIP()
    {
        ModelLevelUIController.ModelLevelImpl.ShowVIP(-1, -1);
    }
    public void OnCollect()
    {
        Item ite;
        string itemStr = "";
        int count = rewards.Count;
        for (int i = 0; i < count; i++)
        {
            ite = ItemManager.instance.GetItem(rewards[i].itemId);
            int c = (int)(rewards[i].Count * m_rate + m_number);
            ItemManager.instance.AddItem(ite.itemId, c);
            itemStr += "获得"+ite.name+" x " + c+"\n";
        }
        if (!string.IsNullOrEmpty(itemStr) && showWord)
        {
            UIManager.instance.showAlertTip(itemStr);
        }
        // When anima is assigned, the panel is left open here.
        if (anima != null)
        {
            return;
        }
        UIManager.instance.HidePanel(Name,false);
    }
}
