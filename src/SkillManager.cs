using UnityEngine;

/// <summary>
/// 游戏场景的技能管理：放技能的主角（player.skillControl 是正在进行的技能和它的释放者）。
/// 只有游戏场景里有主角时才有实例，菜单场景里 Instance 为 null
/// </summary>
public class SkillManager
{
	private static SkillManager _instance;

	public static SkillManager Instance
	{
		get
		{
			if (PlayerControl.Instance == null)
				return null;
			if (_instance == null)
				_instance = new SkillManager();
			return _instance;
		}
	}

	public PlayerControl player
	{
		get { return PlayerControl.Instance; }
	}
}
