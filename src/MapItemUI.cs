/*
 * One level button on a map. init stores the level number and label format, then Refresh sets the
 * icon, lock tint, stars and label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItemUI : MonoBehaviour {

	public UILevelStar m_star;
    public Image m_imageLevelType;
    int m_level = 0;
    string m_stringF;
    public Text m_textLevel;


	public void init(int level,string stF)
	{
        m_level = level;
        m_stringF = stF;
        Refresh();
	}

	void Refresh()
	{
        RefreshLevel();
		RefreshStar ();
        RefreshStarF();
    }

    void RefreshStarF()
    {
        m_textLevel.text = string.Format(m_stringF, m_level);
    }

    void RefreshLevel()
    {
        GameHelper.SetSpriteCustom(m_imageLevelType, ModelLevelCompleteManager.instance.getMapIcon(m_level));
        // Grey while the unlocked level count is below this level.
        m_imageLevelType.color = ItemManager.instance.GetItem(ConstDefineManager.levelIDItem).Count < m_level ? Color.gray : Color.white;
    }

	void RefreshStar()
	{
        m_star.init(ModelLevelCompleteManager.instance.GetStarNum(m_level));
    }

	public void OnClickStartGame()
	{
        // Setting CurLevelID first lets later completion updates apply to this level.
        ModelLevelManager.instance.CurLevelID = m_level;
        UI_ModelLevelShowPanel.Show(m_level);
    }
}
