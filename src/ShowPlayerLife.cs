using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Row of pips for a count: life, score bonus or coin bonus. The first num pips are shown and the
/// rest hidden. PlayerHealthDescEvent fires when a later call shows fewer lives than before.
/// </summary>
public class ShowPlayerLife : MonoBehaviour
{
    public GameObject[] LifeIcons;

    public UnityEvent PlayerHealthDescEvent = new UnityEvent();

    private int m_LifeNum = -1;

    /// <summary>
    /// isInitMaxBlood marks num as a fresh full value (a new run or an upgrade), so no loss is
    /// reported for it.
    /// </summary>
    public void setLifeNum(int num, bool isInitMaxBlood = false)
    {
        bool isDesc = !isInitMaxBlood && m_LifeNum >= 0 && num < m_LifeNum;
        m_LifeNum = num;
        if (LifeIcons != null)
        {
            for (int i = 0; i < LifeIcons.Length; i++)
            {
                if (LifeIcons[i] != null)
                {
                    LifeIcons[i].SetActive(i < num);
                }
            }
        }
        if (isDesc)
        {
            PlayerHealthDescEvent.Invoke();
        }
    }
}
