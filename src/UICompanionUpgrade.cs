/*
 * Panel that shows one companion's current, next and max stats with upgrade, quick-upgrade and
 * unlock buttons, plus arrows that cycle through companions. Show opens the panel through
 * UIManager and then calls init on the instance stored by Awake, so the panel must have awoken by
 * then. m_index is one-based, and the config is fetched again from CompanionManager on every
 * access, so each Refresh reads live levels. While enabled, the panel listens for item upgrade
 * events and refreshes when an event concerns the shown companion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICompanionUpgrade : MonoBehaviour
{
	private const string c_name = "UICompanionUpgrade";
	/// <summary>
	/// Assigned in Awake; Show depends on it.
	/// </summary>
	public static UICompanionUpgrade instance;
	private int m_index;
	public Text m_labelName;
	public Image m_spriteItem;
	public UILevelStar m_bloodCurrecent;
	public UILevelStar m_bloodNext;
	public UILevelStar m_bloodMax;
	public Text m_labelFightingCurrecent;
	public Text m_labelFightingNext;
	public Text m_labelFightingMax;
	public Text m_labelCDCurrent;
	public Text m_labelCDNext;
	public Text m_labelCDMax;
	public Text m_labelSkillName;
	public ButtonPayConfig m_buttonUpgrade;
	public string m_stringUnlock;
	public string m_stringUpgrade;
	public string m_stringUpgradeMax;
	public ButtonPayConfig m_buttonQuickUpgrade;
	public string m_stringQuickUpgrade;
	public string m_stringQuickUpgradeMax;
	public UIPositionPoint m_positionPoint;
	public List<GameObject> m_listUpgrade;
	public List<GameObject> m_listUpgradeMax;

	public void Awake()
	{
		UICompanionUpgrade.instance = this;
	}

	/// <summary>
	/// Looked up from m_index on every access with no caching, so it follows index changes
	/// immediately.
	/// </summary>
	private CompanionConfig m_companionConfig
	{
		get
		{
			return CompanionManager.instance.getCompanionByIndex(this.m_index);
		}
	}

	public static void Show(int index)
	{
		UIManager.instance.ShowPanel("UICompanionUpgrade", 0);
		UICompanionUpgrade.instance.init(index);
	}

	private void init(int index)
	{
		this.m_index = index;
		this.Refresh();
	}

	private void Refresh()
	{
		this.RefreshName();
		this.RefreshSkillName();
		this.RefreshPropertyStarNumber();
		this.RefreshPropertyFighting();
		this.RefreshPropertyCD();
		this.RefreshNode();
		this.RefreshButton();
		this.RefreshPropertyVisible();
	}

	/// <summary>
	/// For an owned companion, upgrade widgets are visible below max level and max widgets at or
	/// above it. The return inside the second using skips the unowned branch. For an unowned
	/// companion, upgrade widgets are hidden and the max group is shown.
	/// </summary>
	private void RefreshPropertyVisible()
	{
		if (this.m_companionConfig.isGet())
		{
			using (List<GameObject>.Enumerator enumerator = this.m_listUpgrade.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current = enumerator.Current;
					current.SetActive(this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel());
				}
			}
			using (List<GameObject>.Enumerator enumerator2 = this.m_listUpgradeMax.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					GameObject current2 = enumerator2.Current;
					current2.SetActive(this.m_companionConfig.Iitem.Level >= this.m_companionConfig.getMaxLevel());
				}
				return;
			}
		}
		using (List<GameObject>.Enumerator enumerator3 = this.m_listUpgrade.GetEnumerator())
		{
			while (enumerator3.MoveNext())
			{
				GameObject current3 = enumerator3.Current;
				current3.SetActive(false);
			}
		}
		using (List<GameObject>.Enumerator enumerator4 = this.m_listUpgradeMax.GetEnumerator())
		{
			while (enumerator4.MoveNext())
			{
				GameObject current4 = enumerator4.Current;
				current4.SetActive(true);
			}
		}
	}

	private void RefreshButton()
	{
		if (this.m_companionConfig.isGet())
		{
			// Upgrade pays with the config for the current level. Quick upgrade uses one fixed
			// config and passes 0 as its count.
			this.m_buttonUpgrade.InitPayConfig(this.m_companionConfig.getPayConfigIDUpgradeByLevel(this.m_companionConfig.Iitem.Level - 1), delegate()
			{
				return this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel();
			}, this.m_stringUpgrade, this.m_stringUpgradeMax, this.m_companionConfig.getMaxLevel() - this.m_companionConfig.Iitem.Level);
			this.m_buttonQuickUpgrade.InitPayConfig(this.m_companionConfig.getPayConfigIDQuickUpgrade(), delegate()
			{
				return this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel();
			}, this.m_stringQuickUpgrade, this.m_stringQuickUpgradeMax, 0);
		}
		else
		{
			this.m_buttonUpgrade.InitPayConfig(this.m_companionConfig.getPayConfigIDUnlock(), delegate()
			{
				return true;
			}, this.m_stringUnlock, null, 0);
		}
	}

	private void RefreshNode()
	{
		// m_index is one-based, while the position point takes a zero-based position.
		this.m_positionPoint.init(this.m_index - 1, this.getCount());
	}

	private int getCount()
	{
		return CompanionManager.instance.getCount();
	}

	private void RefreshSkillName()
	{
		SkillV2 skill = SkillConfigManager.getSkill(this.m_companionConfig.skillID);
		this.m_labelSkillName.text = skill.Iitem.name;
	}

	private void RefreshPropertyCD()
	{
		SkillV2 skill = SkillConfigManager.getSkill(this.m_companionConfig.skillID);
		// Current values are read at Level - 1 and next values at Level. The next row is skipped
		// at max level, so Level is never used past the last level.
		this.m_labelCDCurrent.text = skill.cdTimeList[this.m_companionConfig.Iitem.Level - 1].ToString();
		this.m_labelCDMax.text = skill.cdTimeStr[this.m_companionConfig.Iitem.Level - 1].ToString();
		if (this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel())
		{
			this.m_labelCDNext.transform.parent.gameObject.SetActive(true);
			this.m_labelCDNext.text = skill.cdTimeList[this.m_companionConfig.Iitem.Level].ToString();
		}
		else
		{
			this.m_labelCDNext.transform.parent.gameObject.SetActive(false);
		}
	}

	private void RefreshPropertyFighting()
	{
		this.m_labelFightingCurrecent.text = this.m_companionConfig.getFightingCurrent().ToString();
		this.m_labelFightingMax.text = this.m_companionConfig.getFightingCurrent().ToString();
		if (this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel())
		{
			this.m_labelFightingNext.transform.parent.gameObject.SetActive(true);
			this.m_labelFightingNext.text = this.m_companionConfig.getFightingByLevel(this.m_companionConfig.Iitem.Level).ToString();
		}
		else
		{
			this.m_labelFightingNext.transform.parent.gameObject.SetActive(false);
		}
	}

	private void RefreshPropertyStarNumber()
	{
		this.m_bloodCurrecent.init(this.m_companionConfig.getStarNumberByLevel(this.m_companionConfig.Iitem.Level - 1));
		this.m_bloodMax.init(this.m_companionConfig.getStarNumberByLevel(this.m_companionConfig.Iitem.Level - 1));
		if (this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel())
		{
			this.m_bloodNext.gameObject.SetActive(true);
			this.m_bloodNext.init(this.m_companionConfig.getStarNumberByLevel(this.m_companionConfig.Iitem.Level));
		}
		else
		{
			this.m_bloodNext.gameObject.SetActive(false);
		}
	}

	private void RefreshName()
	{
		this.m_labelName.text = this.m_companionConfig.Iitem.name;
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel("UICompanionUpgrade", false);
	}

	/// <summary>
	/// An unowned companion goes through a BUY deal; an owned one gets an IMPROVE deal only below
	/// max level.
	/// </summary>
	public void OnClickUpgrade()
	{
		if (this.m_companionConfig.isGet())
		{
			if (this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel())
			{
				GameHelper.dealPay(this.m_companionConfig, DealReason.IMPROVE, PayPosCustom.COMPANION_UPDATE, null);
			}
		}
		else
		{
			GameHelper.dealPay(this.m_companionConfig, DealReason.BUY, PayPosCustom.COMPANION_UPDATE, null);
		}
	}

	public void OnClickQuickUpgrade()
	{
		// REFINE applies only to an owned companion below max level.
		if (this.m_companionConfig.isGet() && this.m_companionConfig.Iitem.Level < this.m_companionConfig.getMaxLevel())
		{
			GameHelper.dealPay(this.m_companionConfig, DealReason.REFINE, PayPosCustom.COMPANION_UPDATE, null);
		}
	}

	/// <summary>
	/// The listener is added here and removed in OnDisable with a new delegate for the same method,
	/// and C# delegate equality treats the two as equal.
	/// </summary>
	public void OnEnable()
	{
		GameEventDispatcher.addListener("ItemUpgradeEvent", new OnGameEvent(this.OnItemUpgradeEvent));
	}

	public void OnDisable()
	{
		GameEventDispatcher.removeListener("ItemUpgradeEvent", new OnGameEvent(this.OnItemUpgradeEvent));
	}

	private void OnItemUpgradeEvent(object sender, GameEvent evt)
	{
		// The unchecked cast throws if any other event type is dispatched under this name.
		ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
		if (itemUpgradeEvent.itemId == this.m_companionConfig.itemID)
		{
			this.Refresh();
		}
	}

	public void OnClickPrevious()
	{
		// Wraps one-based indices backward: with 4 companions, index 1 becomes (1 - 2 + 4) % 4 + 1
		// = 4 and index 3 becomes 2.
		this.m_index = (this.m_index - 2 + this.getCount()) % this.getCount() + 1;
		this.Refresh();
	}

	public void OnClickNext()
	{
		// Wraps forward: with 4 companions, index 4 becomes 4 % 4 + 1 = 1 and index 2 becomes 3.
		this.m_index = this.m_index % this.getCount() + 1;
		this.Refresh();
	}
}
