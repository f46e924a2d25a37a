/*
 * Shows one map panel whose buttons cover a run of levels starting at MapInfo.fromLevel. Show
 * opens the panel by map name and stores its component in the static instance. It then refreshes
 * the buttons and arrows and scrolls to the player's current level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelMapUI : MonoBehaviour
{

    public static LevelMapUI instance;

	MapInfo m_mapInfo;

	public List<MapItemUI> m_listMapButton;

	public string m_stringLevelFormat;

	public Button m_buttonLeft;

	public Button m_buttonRight;

	public ScrollRect m_scrollMap;

    public static void Show(MapInfo info)
	{
        UIManager.instance.ShowPanel (info.Name);
        // Every Show replaces instance, so the static Hide closes the map shown most recently.
        instance = UIManager.instance.GetPanel(info.Name).GetComponent<LevelMapUI>();
		instance.init (info);
	}

	void init(MapInfo info)
	{
		m_mapInfo = info;

		Refresh ();
	}




	void Refresh()
	{
		RefreshLevelButton ();

		RefreshLeftRightButton ();

		RefreshMapToCenter ();
	}

	void RefreshMapToCenter()
	{
		Vector3 posContent = m_scrollMap.content.localPosition;
        // Example: unlocked count 25, fromLevel 20, 10 buttons gives index 5, and a count of 40 is
        // capped at 9.
        int index = Mathf.Min(ItemManager.instance.GetItem(ConstDefineManager.levelIDItem).Count - m_mapInfo.fromLevel, m_listMapButton.Count - 1);
		// Negating the button's y moves the content so that button sits at the content's origin.
		posContent.y = - m_listMapButton [index].transform.localPosition.y;
		m_scrollMap.content.localPosition = posContent;
	}

	void RefreshLeftRightButton()
	{
		// Only one arrow is updated. The left arrow hides on the map starting at level 0. With no
		// left arrow, the right arrow hides on the last map.
		if (m_buttonLeft != null)
			m_buttonLeft.gameObject.SetActive (m_mapInfo.fromLevel != 0);
		else
			m_buttonRight.gameObject.SetActive (! UIMapManager.instance.isMaxLevel (m_mapInfo));
	}

	void RefreshLevelButton()
	{
		for (int i = 0; i < m_listMapButton.Count; i++)
		{
			m_listMapButton[i].init(i + m_mapInfo.fromLevel,m_stringLevelFormat);
		}
	}


	public static void Hide()
	{
		if (instance != null)
			UIManager.instance.HidePanel (instance.m_mapInfo.Name);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(m_mapInfo.Name);
        ModelLevelUIController.ModelLevelImpl.BackToMenu();
    }


}
