using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// 对话ui
/// </summary>
public class UISpeak : MonoBehaviour
{
    //ui名
    const string c_name = "UISpeak";
    /// <summary>
    /// 对话素材路径
    /// </summary>
    const string c_pathSpeak = "UItemp/texture/";

    /// <summary>
    /// 公共图片模型
    /// </summary>
    GameObject m_model;
    /// <summary>
    /// 物品展示表现 显示
    /// </summary>
    Item m_item;
    /// <summary>
    /// 对话ui单例
    /// </summary>
    public static UISpeak instance;
    /// <summary>
    /// 结束时回调
    /// </summary>
    CallBack_Void_B m_callback;
    /// <summary>
    /// 对话表现位置数据
    /// </summary>
    public List<PositionData> m_listPosition;

    /// <summary>
    /// 对话内容
    /// </summary>
    public Text m_labelMessage;

    /// <summary>
    /// 头像
    /// </summary>
    public Image m_textureIcon;
    /// <summary>
    /// 人物位置
    /// </summary>
    public PosInfo rolePos;
    /// <summary>
    /// 默认新手人物位置
    /// </summary>
    public PosInfo defaultRolePos;
    /// <summary>
    /// 默认装备位置
    /// </summary>
    public PosInfo defaultEquipmentPos;
    /// <summary>
    /// 信息装备位置
    /// </summary>
    public PosInfo equipmentModelPos;
    /// <summary>
    /// 默认坐骑位置
    /// </summary>
    public PosInfo defaultRiderPos;
    /// <summary>
    /// 坐骑位置
    /// </summary>
    public PosInfo riderModelPos;
    /// <summary>
    /// 图片位置
    /// </summary>
    public PosInfo texturePos;
    /// <summary>
    /// 物品描述
    /// </summary>
    public Text m_labelDescription;
    /// <summary>
    /// 物品名字信息
    /// </summary>
    public Text m_labelName;
    /// <summary>
    /// 物品评级
    /// </summary>
    public Image m_spriteGrade;

    /// <summary>
    /// 对话模型
    /// </summary>
    int m_speakID;
    /// <summary>
    /// 对话等级
    /// </summary>
    SpeakModelLevel m_speakLevel;
    /// <summary>
    /// 对话 进度
    /// </summary>
    int m_progress;
    /// <summary>
    /// 对话记时
    /// </summary>
    int m_time;
    /// <summary>
    /// 物品图标
    /// </summary>
    public Image m_spriteItem;

    /// <summary>
    /// 头像对象
    /// </summary>
    public GameObject m_objectHead;

    /// <summary>
    /// 当前对话条目
    /// </summary>
    SpeakItem m_speakItem;

    public Image m_textureZLX;
    public Text m_labelHeadName;

    /// <summary>
    /// 显示物品
    /// </summary>
    public GameObject m_objectShowItem;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// static 显示一个对话
    /// </summary>
    /// <param name="speakId">对话id</param>
    public static bool Show(int speakId, CallBack_Void_B callback = null)
    {
        // A negative id asks SpeakSystem which dialogue is due; -1, whether returned or passed in,
        // means nothing to show, so the panel stays closed and false is returned.
        if (speakId < 0)
        {
            speakId = SpeakSystem.instance.isShow();
        }
        if (speakId == -1)
        {
            return false;
        }
        // instance is only assigned in Awake, so the panel has to be shown and awake before init
        // is called on it.
        UIManager.instance.ShowPanel(c_name);
        instance.init(speakId, callback);
        return true;
    }
    /// <summary>
    /// 解除
    /// </summary>
    public void OnDisable()
    {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="id">对话Id</param>
    void init(int id, CallBack_Void_B callback)
    {
        // Removes any model left over from an earlier dialogue before the new one starts.
        if (m_model != null)
        {
            Destroy(m_model);
        }
        m_spriteItem.gameObject.SetActive(false);
        m_textureZLX.gameObject.SetActive(false);
        m_speakID = id;
        m_speakLevel = SpeakSystem.instance.getSpeakModelLevel(id);
        // Every Show restarts from the first entry of the level's list.
        m_progress = 0;
        m_callback = callback;
        refresh();
    }
    /// <summary>
    /// 保存数据
    /// </summary>
    void saveData(bool bl)
    {
        if (bl)
        {
            SpeakSystem.instance.visit();
        }
    }
    /// <summary>
    /// 更新对话
    /// </summary>
    void refresh()
    {
        // Past the last entry: stop the pending timer so nextStep cannot fire after the panel is
        // hidden, then record the visit and report true. An empty speaksList ends the dialogue at
        // once.
        if (m_progress >= m_speakLevel.speaksList.Count)
        {
            CancelInvoke("nextStep");
            UIManager.instance.HidePanel(c_name);
            saveData(true);
            if (m_callback != null)
            {
                m_callback(true);
            }
            // Only a hasGuid of exactly 1 opens the guide panel, and only after the callback has
            // run.
            if (m_speakLevel.hasGuid == 1)
            {
                UIStoryGuidPanel.Show(m_speakLevel);
                return;
            }
            return;
        }
        m_textureZLX.gameObject.SetActive(false);
        // speaksList holds entry ids, which are resolved through SpeakSystem.
        m_speakItem = SpeakSystem.instance.getSpeakItem(m_speakLevel.speaksList[m_progress]);
        ImageUtil.SetSprite(m_textureIcon, m_speakItem.headIcon);
        Item item = ItemManager.instance.GetItem(m_speakItem.showItemID);
        m_labelHeadName.text = m_speakItem.name;
        m_labelMessage.text = m_speakItem.messeage;

        // appearWay indexes m_listPosition, so it must be within that list's range.
        m_objectHead.transform.localPosition = m_listPosition[m_speakItem.appearWay].HeadIconPosition;
        refreshModel(m_speakItem.showItemID);
        // Cancelling first keeps a single timer pending. A click that advances early also replaces
        // the old timer, so the next entry gets its full time in seconds.
        CancelInvoke("nextStep");
        Invoke("nextStep", m_speakItem.time);
    }

    public void OnTexLoadResResult(Texture ret, bool isNewVerResDirty = false)
    {
        // 加载回调函数
        // param ret - 结果
        // param isNewVerResDirty - 资源是否为新版本资源
        if (ret != null)
        {
        }
    }
    /// <summary>
    /// 刷新模型
    /// </summary>
    /// <param name="id">物品Id</param>
    void refreshModel(int id)
    {
        // -1 means the entry shows no item, so the whole item area is hidden.
        if (id == -1)
        {
            m_objectShowItem.SetActive(false);
            return;
        }
        m_objectShowItem.SetActive(true);
        m_item = ItemManager.instance.GetItem(id);
        // The null check must come before Equals, or an untagged item would throw. Untagged items
        // are shown like plain items.
        if (m_item.tag == null)
        {
            refreshItem();
        }
        else if (m_item.tag.Equals("equipment"))
        {
            // Equipment, rider and role configs are looked up by the item's itemId.
            EquipmentConfig equipment = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
            
            ImageUtil.SetSprite(m_spriteGrade, equipment.gradeSprite);
            refreshEquipment();
        }
        else if (m_item.tag.Equals("rider"))
        {
            Rider rider = RiderManager.instance.getRider(m_item.itemId);
            ImageUtil.SetSprite(m_spriteGrade, rider.gradeSpriteName);
        }
        else if (m_item.tag.Equals("role"))
        {
            RoleAttr config = RoleManager.instance.getRoleAttr(m_item.itemId);
            ImageUtil.SetSprite(m_spriteGrade, config.gradeSpriteName);
            refreshRole();
        }
        else
        {
            refreshItem();
        }
        // Name and description are set after every branch, including rider, which sets only the
        // grade sprite.
        m_labelDescription.text = m_item.description;
        m_labelName.text = m_item.name;
    }
    /// <summary>
    /// 刷新道具
    /// </summary>
    void refreshItem()
    {
        m_spriteItem.gameObject.SetActive(true);
        ImageUtil.SetSprite(m_spriteItem, m_item.spriteName);
        m_labelDescription.text = m_item.description;
        m_labelName.text = m_item.name;
    }
    /// <summary>
    /// 显示需要界面
    /// </summary>
    void refreshButton()
    {
    }
    /// <summary>
    /// 刷新人物
    /// </summary>
    void refreshRole()
    {
        m_spriteItem.gameObject.SetActive(false);
        RoleAttr config = RoleManager.instance.getRoleAttr(m_item.itemId);
    }
    /// <summary>
    /// 刷新装备
    /// </summary>
    void refreshEquipment()
    {
        m_spriteItem.gameObject.SetActive(false);
        EquipmentConfig equipment = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
    }
    /// <summary>
    /// ui点击下一个
    /// </summary>
    public void onClickNext()
    {
        // Clicks only advance entries marked isBreak; other entries wait for their timer.
        if (m_speakItem.isBreak())
        {
            nextStep();
        }
    }
    /// <summary>
    /// 下一个步骤
    /// </summary>
    void nextStep()
    {
        // Moves one entry forward; refresh closes the dialogue once progress passes the end.
        m_progress++;
        refresh();
    }
}
