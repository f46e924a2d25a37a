using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 进度条。Fill_Current显示CurrentValue/MaxValue，Fill_Next显示预览的NextValue/MaxValue（为0时不显示）。
/// 填充图片是Image时设fillAmount，不是时按比例缩放x
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public RectTransform Fill_Current;
    public RectTransform Fill_Next;

    [SerializeField]
    private float m_MaxValue = 1f;
    [SerializeField]
    private float m_CurrentValue;
    private float m_NextValue;
    private float m_NextValueMin;

    public float MaxValue
    {
        get { return m_MaxValue; }
        set
        {
            m_MaxValue = value;
            Refresh();
        }
    }

    /// <summary>
    /// 当前值（显示时限制在0到MaxValue之间）
    /// </summary>
    public float CurrentValue
    {
        get { return m_CurrentValue; }
        set
        {
            m_CurrentValue = value;
            Refresh();
        }
    }

    /// <summary>
    /// 预览段的终点
    /// </summary>
    public float NextValue
    {
        get { return m_NextValue; }
        set
        {
            m_NextValue = value;
            Refresh();
        }
    }

    /// <summary>
    /// 预览段的起点
    /// </summary>
    public float NextValue_min
    {
        get { return m_NextValueMin; }
        set
        {
            m_NextValueMin = value;
            Refresh();
        }
    }

    void Awake()
    {
        Refresh();
    }

    private void Refresh()
    {
        float rate = m_MaxValue > 0f ? Mathf.Clamp01(m_CurrentValue / m_MaxValue) : 0f;
        SetFill(Fill_Current, rate);
        if (Fill_Next != null)
        {
            Fill_Next.gameObject.SetActive(m_NextValue > 0f);
            SetFill(Fill_Next, m_MaxValue > 0f ? Mathf.Clamp01(m_NextValue / m_MaxValue) : 0f);
        }
    }

    private void SetFill(RectTransform fill, float rate)
    {
        if (fill == null)
        {
            return;
        }
        Image image = fill.GetComponent<Image>();
        if (image != null)
        {
            image.fillAmount = rate;
        }
        else
        {
            Vector3 scale = fill.localScale;
            scale.x = rate;
            fill.localScale = scale;
        }
    }
}
