/*
 * On entry, sends goEvent when ServerSpecialControlManager reports that the 传送门动画 entry for id may
 * not be shown. With no manager present, nothing happens.
 */
using UnityEngine;


namespace HutongGames.PlayMaker.Actions
{
	[TooltipAttribute("服务器剧情控制")]
	[ActionCategoryAttribute((ActionCategory)46)]
	public class SpecialControlCheck : FsmStateAction
	{

		[TooltipAttribute("剧情唯一ID")]
		public FsmInt id;

		[TooltipAttribute("执行过渡事件")]
		public FsmEvent goEvent;

		public override void OnEnter()
		{
			if (ServerSpecialControlManager.instance != null)
			{
				if (!ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.传送门动画, id.Value))
				{
					Fsm.Event(goEvent);
				}
			}
		}
	}
}
