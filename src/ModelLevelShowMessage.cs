using System.Collections.Generic;

/// <summary>
/// 关卡描述界面显示的数据
/// </summary>
public class ModelLevelShowMessage
{
	public int id;
	/// <summary>
	/// 目标，{0}是目标数量，{1}{2}{3}是1到3星的条件
	/// </summary>
	public string target;
	public ModelLevelMessage Full_Message;
	public List<Item>[] Star_Reward;
	public List<Item> vipReward;

	public ModelLevelShowMessage(ModelLevelMessage message)
	{
		this.id = message.levelID;
		this.target = message.targetDescription;
		this.Full_Message = message;
		this.Star_Reward = message.getStarReward();
		this.vipReward = new List<Item>();
	}
}
