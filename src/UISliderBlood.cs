/*
 * Health bar that shows a level label and scales m_transformScale along x by the fraction of
 * health between the minimum and the maximum. init sets the values and redraws at once. hurtBlood
 * lowers the value and tweens the bar with DOTween under a per-instance id.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 血条
/// </summary>
public class UISliderBlood : MonoBehaviour
{
    public TextMesh m_textLevel;
    private float m_IValue = 0;
    private int m_ILevel = 0;
    public string m_stringFLevel;
    public float m_time;
    private int m_maxValue;
    private int m_minValue;
    public Transform m_transformScale;
    private string m_stringID;       //唯一id

    public void Awake()
    {
        // The instance id keeps each bar's tween id distinct, so pausing one bar's tween leaves
        // other bars alone.
        m_stringID = "ui_slider_blood_" + GetInstanceID();
    }

    public void init(int level, int value, int maxValue, int minValue = 0)
    {
        m_ILevel = level;
        m_maxValue = maxValue;
        m_minValue = minValue;
        m_IValue = value;
        // Pausing first stops an earlier damage tween from overwriting the scale that Refresh
        // sets.
        DOTween.Pause(m_stringID);
        Refresh();
        return;
    }

    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="hurt"></param>
    public bool hurtBlood(int hurt)
    {
        // Already at or below the minimum: no tween starts, and false is returned.
        if (m_IValue <= m_minValue)
        {
            return false;
        }
        float fStart = m_transformScale.localScale.x;
        // Clamped at the minimum. For example, after init(5, 100, 100, 0), hurtBlood(50) gives 50
        // and fEnd 0.5; a further hurtBlood(80) gives 0 and returns false.
        m_IValue = Mathf.Max(m_IValue - hurt, m_minValue);
        // m_IValue is a float, so this is float division, not integer division.
        float fEnd = (m_IValue - m_minValue) / (m_maxValue - m_minValue);
        DOTween.Pause(m_stringID);
        DOTween.To((float value) =>
        {
            m_transformScale.localScale = new Vector3(value, 1, 1);
        }, fStart, fEnd, m_time).SetId(m_stringID);
        // True while some health remains above the minimum.
        return m_IValue > m_minValue;
    }

    private void Refresh()
    {
        RefreshLevel();
        RefreshBar();
    }

    private void RefreshBar()
    {
        float value = (m_IValue - m_minValue) / (m_maxValue - m_minValue);
        m_transformScale.localScale = new Vector3(value, 1, 1);
    }

    private void RefreshLevel()
    {
        // m_stringFLevel is a format string whose {0} receives the level.
        m_textLevel.text = string.Format(m_stringFLevel, m_ILevel);
    }

    [ContextMenu("init")]
    void test0()
    {
        init(5, 100, 100, 0);
    }

    [ContextMenu("hurt")]
    void test1()
    {
        hurtBlood(50);
    }

    public float getValue()
    {
        return m_IValue;
    }
}
