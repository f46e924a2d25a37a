/*
 * Measures the distance from the owner to targetObject on entry and, when everyFrame is set, on
 * each update. It sends inDistanceEvent while that distance is below distance.
 */
namespace HutongGames.PlayMaker.Actions
{
	using UnityEngine;

	//距离检测
	[TooltipAttribute("距离检测")]
	[ActionCategoryAttribute((ActionCategory)46)]
	public class DistanceCheck : FsmStateAction
	{

		[RequiredFieldAttribute]
		[TooltipAttribute("被检测对象")]
		public FsmOwnerDefault gameObject;

		[TooltipAttribute("目标对象")]
		public FsmGameObject targetObject;

		[TooltipAttribute("检测方式")]
		public CheckType checkType;

		[TooltipAttribute("距离")]
		public float distance = 300;

		[TooltipAttribute("进入距离执行过渡事件")]
		public FsmEvent inDistanceEvent;

		//目标对象
		GameObject selfObj;
		Transform targetTrans;

		//距离
		Vector3 disDir;
		float dissqr;
	

		[TooltipAttribute("每帧都执行")]
		public bool everyFrame = true;

		[TooltipAttribute("事件只相应一次")]
		public bool onlyOnce = true;

		public override void Reset()
		{
			gameObject = null;
			checkType = CheckType.直线距离;

			distance = 300f;
	
			everyFrame = true;
		}

		public override void OnEnter()
		{
			selfObj = Fsm.GetOwnerDefaultTarget(gameObject);
			// The target is read once per entry; when it is unset, the check does nothing.
			targetTrans = (targetObject != null && targetObject.Value != null) ? targetObject.Value.transform : null;

			DoDistanceCheck();
			if (!everyFrame)
			{
				Finish();
			}


		}

		public override void OnUpdate()
		{
			DoDistanceCheck();

		}

		void DoDistanceCheck()
		{
			if (selfObj == null || targetTrans == null)
			{
				return;
			}

			disDir = targetTrans.position - selfObj.transform.position;
			dissqr = disDir.sqrMagnitude;



			// Squared lengths avoid a square root: with distance 300, the event fires once the
			// squared offset drops below 90000. It repeats every frame unless onlyOnce finishes
			// the action.
			if (dissqr < distance*distance)
			{
				Fsm.Event(inDistanceEvent);

				if (onlyOnce)
				{
					Finish();
				}
			}
		}

	}
}
