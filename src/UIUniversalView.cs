/*
 * Generic dialog with a title, optional picture, body text and one or two buttons. The static Show
 * asks UIManager for the panel named c_name and then fills the single instance recorded in Awake.
 * init stores the callback, captures the buttons' designed positions once, then sets texts,
 * pointer markers and button layout. OnClickOK passes true and OnClose passes false to the
 * callback; neither hides the panel, which the static Hide does.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 通用对话框界面
/// </summary>
public class UIUniversalView : MonoBehaviour
{
    private const string c_name = "UIUniversalView";

    private static UIUniversalView instance;

    /// <summary>
    /// 窗口标题
    /// </summary>
    public Text m_labelTitle;
    /// <summary>
    /// 窗口图片
    /// </summary>
    public Image m_spriteItem;
    /// <summary>
    /// 窗口图片的描述文字
    /// </summary>
    public Text m_labelInfoItem;
    /// <summary>
    /// 窗口正文介绍
    /// </summary>
    public Text m_labelInfo;
    /// <summary>
    /// "我同意"按钮文字
    /// </summary>
    public Text m_labelOK;
    /// <summary>
    /// "取消"按钮文字
    /// </summary>
    public Text m_labelCancel;
    /// <summary>
    /// 确定按钮
    /// </summary>
    public Button m_buttonOK;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public Button m_buttonCancel;
    /// <summary>
    /// 单按钮时紧引导元素列表
    /// </summary>
    public List<GameObject> m_listOne;
    /// <summary>
    /// 有两个按钮时的引导元素列表
    /// </summary>
    public List<GameObject> m_listTwo;

    /// <summary>
    /// 确定按钮手指
    /// </summary>
    public GameObject m_objectFingerOK;
    /// <summary>
    /// 取消按钮手指
    /// </summary>
    public GameObject m_objectFingerCancel;

    /// <summary>
    /// 回调方法
    /// </summary>
    private CallBack_Void_B m_callback;

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示UIUniversalView.
    /// </summary>
    public static void Show(string tile, string info, string spriteName, string ok, string cancel
        , CallBack_Void_B callback, bool fingerOK = false, bool fingerCancel = false, int depth = -1)
    {
        // With depth -1 the panel is shown at 0; otherwise depth is added to the value from
        // GetTopPanelZ, so depth 1 with that value 5 passes 6.
        if (depth == -1)
        {
            UIManager.instance.ShowPanel(c_name, 0);
        }
        else
        {
            UIManager.instance.ShowPanel(c_name, depth + UIManager.instance.GetTopPanelZ());
        }
        instance.init(tile, info, spriteName, ok, cancel, callback, fingerOK, fingerCancel);
    }

    /// <summary>
    /// Designed local positions of both buttons, captured on first use; Vector3.zero means not yet
    /// captured, so a button placed exactly at the origin is read again on each show.
    /// </summary>
    private Vector3 m_vec3OK = Vector3.zero;
    private Vector3 m_vec3Cancel = Vector3.zero;

    private void initPosition()
    {
        if (m_vec3OK == Vector3.zero)
        {
            m_vec3OK = m_buttonOK.transform.localPosition;
        }

        if (m_vec3Cancel == Vector3.zero)
        {
            m_vec3Cancel = m_buttonCancel.transform.localPosition;
        }
    }

    private void RefreshTitleInfoItem(string title, string info, string item)
    {
        //标题
        if (string.IsNullOrEmpty(title))
        {
            // An empty title hides the title's parent object, not only the label.
            m_labelTitle.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_labelTitle.transform.parent.gameObject.SetActive(true);
            m_labelTitle.gameObject.SetActive(true);
            m_labelTitle.text = title;
        }

        GameHelper.SetSpriteCustom(m_spriteItem, item);

        //有无图片存在
        if (string.IsNullOrEmpty(item))
        {
            // Without a picture the text goes to the main body label; with one it goes to the
            // caption label, and the unused label is cleared in both cases.
            m_labelInfo.text = info;
            m_labelInfoItem.text = null;
        }
        else
        {
            m_labelInfoItem.text = info;
            m_labelInfo.text = null;

            GameHelper.setScaleBySize(m_spriteItem, new Vector2(100, 100));
        }
    }

    private void RefreshButton(string ok, string cancel)
    {
        m_labelOK.text = ok;
        m_labelCancel.text = cancel;

        // An empty cancel text means one-button mode: the OK button is centred between both
        // designed positions, so OK at (-100,-50) and cancel at (100,-50) put OK at (0,-50).
        if (string.IsNullOrEmpty(cancel))//只有一个按钮
        {
            foreach (GameObject one in m_listTwo)
            {
                one.SetActive(false);
            }

            foreach (GameObject one in m_listOne)
            {
                one.SetActive(true);
            }

            m_buttonOK.transform.localPosition = (m_vec3OK + m_vec3Cancel) / 2;
        }
        else//有两个按钮
        {
            foreach (GameObject one in m_listOne)
            {
                one.SetActive(false);
            }

            foreach (GameObject one in m_listTwo)
            {
                one.SetActive(true);
            }
            // Both positions are restored because an earlier one-button show may have moved the OK
            // button.
            m_buttonOK.transform.localPosition = m_vec3OK;
            m_buttonCancel.transform.localPosition = m_vec3Cancel;
        }
    }

    private void RefreshFinger(bool fingerOK, bool finggerCancel)
    {
        m_objectFingerOK.SetActive(fingerOK);
        m_objectFingerCancel.SetActive(finggerCancel);
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    private void init(string tile, string info, string spriteName, string ok, string cancel
        , CallBack_Void_B calback, bool fingerOK, bool fingerCancel)
    {
        // Each show replaces the stored callback, so only the latest caller is notified.
        m_callback = calback;

        // Must run before RefreshButton, or a centred OK position from one-button mode could be
        // captured as its designed position.
        initPosition();

        RefreshTitleInfoItem(tile, info, spriteName);

        RefreshFinger(fingerOK, fingerCancel);

        RefreshButton(ok, cancel);
    }

    /// <summary>
    /// 关闭按钮关闭自身所在panel.
    /// </summary>
    public void OnClose()
    {
        // A null callback is skipped, so closing does nothing besides notifying.
        if (m_callback != null)
        {
            m_callback(false);
        }
    }

    public void OnClickOK()
    {
        if (m_callback != null)
        {
            m_callback(true);
        }
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(c_name, false);
    }
}
