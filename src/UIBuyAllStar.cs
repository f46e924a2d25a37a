/*
 * Runs the panel that sells the all-role gift. A buy click saves the current count of every role
 * item, then starts payment by the tag "AllStartGift". A successful result compares the new counts
 * with that snapshot and hides the panel. Show calls init through the static instance that Awake
 * assigns.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIBuyAllStar : MonoBehaviour
{
	/// <summary>
	/// Role item counts saved just before paying. Position 0 holds Role_XiongDa, position 1 the
	/// next ID, and so on.
	/// </summary>
	private List<int> m_allStarCount = new List<int>();

	private const string c_name = "UIBuyAllStar";
	public static UIBuyAllStar instance;
	private CallBack_Void_B m_callback;

	public void Awake()
	{
		instance = this;
	}

	public static void Show()
	{
		UIManager.instance.ShowPanel(c_name, 0);
		instance.init();
	}

	private void init()
	{
		this.transform.localPosition = new Vector3(0, 0, -1000);
		m_callback = null;
	}
	public void OnClose()
	{
		if (m_callback != null)
			m_callback(false);
		OnClose1();
	}

	public void OnClose1()
	{
		UIManager.instance.HidePanel(c_name);
	}

	public void onClickBuy()
	{
		LogSender.SaveIntentPayInfo(PayReason.Clear, -103, 1, -1, PayPos.None, "");
		m_allStarCount.Clear();
		// Goes over getRoleCount consecutive item IDs, starting at Role_XiongDa.
		for (int i = (int)ItemID.Role_XiongDa; i < (int)ItemID.Role_XiongDa + RoleManager.instance.getRoleCount(); i++)
		{
			Item item = ItemManager.instance.GetItem(i);
			m_allStarCount.Add(item.Count);
		}
		PaymentManager.instance.StartPayByTag(-1, "AllStartGift", 1, OnBuyResult);
	}

	void OnBuyResult(bool result, int param1, int param2)
	{
		if (result)
		{
			string text1 = "恭喜你";
			for (int i = (int)ItemID.Role_XiongDa; i < (int)ItemID.Role_XiongDa + RoleManager.instance.getRoleCount(); i++)
			{
				Item item = ItemManager.instance.GetItem(i);
				// With 3 roles, item Role_XiongDa+2 is checked against position 2. A count that
				// has grown means the purchase unlocked that role.
				if (item.Count > m_allStarCount[i - (int)ItemID.Role_XiongDa])
				{
					text1 = text1 + "解锁" + item.name + "\n";
				}
			}
			if (m_callback != null)
			{
				m_callback(result);
				m_callback = null;
			}

			OnClose1();
		}
	}
}
