using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Legacy fish screen, opened from UIShip. One row per fish of FishManager, in its config order:
/// name, the weight caught so far and the current price. The rows follow weight changes through
/// FishManager's listener.
/// </summary>
public class UIFish : MonoBehaviour
{
    private const string c_name = "UIFish";
    private static UIFish s_instance;

    public List<Text> m_listName = new List<Text>();
    public List<Text> m_listWeight = new List<Text>();
    public List<Text> m_listPrice = new List<Text>();

    public void Awake()
    {
        s_instance = this;
    }

    public static void Show()
    {
        int zOrder = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(c_name, zOrder + 1);
        s_instance.Refresh();
    }

    public void OnEnable()
    {
        FishManager.instance.addListener(Refresh);
    }

    public void OnDisable()
    {
        FishManager.instance.removeListener(Refresh);
    }

    /// <summary>
    /// Rows past the number of fish are hidden; fish past the number of rows are not shown.
    /// </summary>
    private void Refresh()
    {
        List<FishConfig> list = FishManager.instance.getFishConfigList();
        for (int i = 0; i < m_listName.Count; i++)
        {
            bool has = i < list.Count;
            m_listName[i].gameObject.SetActive(has);
            m_listWeight[i].gameObject.SetActive(has);
            m_listPrice[i].gameObject.SetActive(has);
            if (!has)
            {
                continue;
            }
            m_listName[i].text = list[i].Iitem.name;
            m_listWeight[i].text = list[i].weight.ToString("F1");
            m_listPrice[i].text = list[i].getCurrentPrice().ToString();
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(c_name);
    }
}
