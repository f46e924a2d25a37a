using UnityEngine;
/// <summary>
/// 复活推送猫币补充管理，从后台获取数据，进行控制
/// </summary>
public class ResurrectionPushManager : MonoBehaviour {

	public static ResurrectionPushManager instance;
	//所有的充值商品列表
	public ResurrectionPushBox items;
	//需要充值商品列表
	public ResurrectionPushBox showItems;

	public void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// 初始化方法.
	/// </summary>
	public void InitData()
	{
		items=null;
		if(DataController.instance.GetDeadGiftBoxDate() == string.Empty)
			return;
		string str = DataController.instance.GetDeadGiftBoxDate();
		// This logs the small-charge data, not the dead-gift-box string read above.
		Debug.Log("param-SpecialGiftBox--------------:"+DataController.instance.GetSmallChargeDate());
		string[] results = str.Split('_');
		ResurrectionPushBox itemTemp=new ResurrectionPushBox();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}

public class ResurrectionPushBox {

	public int rate;
	public int clickCount;
	public int showCount;

}
