/*
 * One companion entry in a list UI. init looks up the companion config by index, and Refresh
 * pushes its name, sprite, star level, fighting value, pay button, active marker and sibling order
 * into the bound widgets. Level-dependent values are read at Level - 1 to match zero-based
 * per-level tables. The button offers unlock while the companion is not owned and upgrade once it
 * is; clicks hand off to UICompanionUpgrade or UICompanion.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICompanionCard : MonoBehaviour
{
	public ButtonPayConfig m_button;
	public string m_stringBuy;
	public string m_stringUpgrade;
	public string m_stringMax;
	public UILevelStar m_level;
	public Text m_labelName;
	private CompanionConfig m_companionConfig;
	public Image m_spriteItem;
	public GameObject m_objectCompanion;
	public Text m_labelFighting;

	private bool m_isChoose
	{
		get
		{
			return UICompanion.instance.m_objectChoosing.gameObject.activeSelf;
		}
	}

	public void init(int index)
	{
		this.m_companionConfig = CompanionManager.instance.getCompanionByIndex(index);
		this.initData();
		this.Refresh();
	}

	private void initData()
	{
	}

	public void Refresh()
	{
		this.RefreshName();
		this.RefreshSprite();
		this.RefreshBlood();
		this.RefreshButton();
		this.RefreshCompanion();
		this.RefreshFighting();
		this.RefreshChoose();
	}

	/// <summary>
	/// While the chooser overlay is active, every card except the current companion moves to the
	/// end of the sibling order and hides its button. Otherwise the card moves to the front and
	/// shows its button.
	/// </summary>
	public void RefreshChoose()
	{
		if (this.m_isChoose && !CompanionManager.instance.isCurrentItemID(this.m_companionConfig.itemID))
		{
			base.transform.SetAsLastSibling();
			this.m_button.gameObject.SetActive(false);
		}
		else
		{
			base.transform.SetAsFirstSibling();
			this.m_button.gameObject.SetActive(true);
		}
	}

	private void RefreshFighting()
	{
		this.m_labelFighting.text = this.m_companionConfig.getFightingByLevel(this.m_companionConfig.Iitem.Level - 1).ToString();
	}

	private void RefreshCompanion()
	{
		this.m_objectCompanion.SetActive(CompanionManager.instance.isCurrentItemID(this.m_companionConfig.itemID));
	}

	private void RefreshButton()
	{
		if (this.m_companionConfig.isGet())
		{
			// The delegate reports whether another upgrade is possible, and the last argument is
			// the number of levels remaining, so max 5 at level 3 gives 2.
			this.m_button.InitPayConfig(this.m_companionConfig.getPayConfigIDUpgradeByLevel(this.m_companionConfig.Iitem.Level - 1), delegate()
			{
				return this.m_companionConfig.getMaxLevel() > this.m_companionConfig.Iitem.Level;
			}, this.m_stringUpgrade, this.m_stringMax, this.m_companionConfig.getMaxLevel() - this.m_companionConfig.Iitem.Level);
		}
		else
		{
			// Unlock uses the unlock pay config with a predicate that always returns true and no
			// max text.
			this.m_button.InitPayConfig(this.m_companionConfig.getPayConfigIDUnlock(), delegate()
			{
				return true;
			}, this.m_stringBuy, null, 0);
		}
	}

	private void RefreshBlood()
	{
		this.m_level.init(this.m_companionConfig.getStarNumberByLevel(this.m_companionConfig.Iitem.Level - 1));
	}

	private void RefreshSprite()
	{
		ImageUtil.SetSprite(this.m_spriteItem, this.m_companionConfig.Iitem.spriteName);
	}

	private void RefreshName()
	{
		this.m_labelName.text = this.m_companionConfig.Iitem.name;
	}

	public void OnClickUnlockUpgrade()
	{
		UICompanionUpgrade.Show(this.m_companionConfig.index);
	}

	public void OnClickChoose()
	{
		UICompanion.instance.ChooseCompanion(this.m_companionConfig);
	}
}
