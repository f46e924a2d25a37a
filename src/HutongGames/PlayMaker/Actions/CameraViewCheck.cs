/*
 * Tests the target's Renderer bounds against the frustum of Camera.main, on entry and, when
 * everyFrame is set, on each update. It sends inViewEvent or outViewEvent depending on the result.
 */
namespace HutongGames.PlayMaker.Actions
{
	using UnityEngine;


	[TooltipAttribute("检测是否在摄像机可视范围内")]
	[ActionCategoryAttribute((ActionCategory)46)]
	public class CameraViewCheck : FsmStateAction
	{
		[TooltipAttribute("被检测对象")]
		[RequiredFieldAttribute]
		public FsmOwnerDefault target;

		Camera camera;

		[TooltipAttribute("进入摄像机范围事件")]
		public FsmEvent inViewEvent;

		[TooltipAttribute("离开摄像机范围事件")]
		public FsmEvent outViewEvent;

		private GameObject targetObj;
		private Renderer targetRender;

		[TooltipAttribute("每帧都执行")]
		public bool everyFrame = true;

		[TooltipAttribute("事件只响应一次")]
		public bool onlyOnce = true;

		public override void Reset()
		{
			camera = null;
			target = null;

			everyFrame = true;
		}

		public override void OnEnter()
		{
			targetObj = Fsm.GetOwnerDefaultTarget(target);
			targetRender = targetObj != null ? targetObj.GetComponent<Renderer>() : null;

			// 获取相机，写死的，只能是主场景相机
			camera = Camera.main;

			DoViewCheck();
			if (!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoViewCheck();
		}

		void DoViewCheck()
		{
			// A target without a Renderer is never reported either way.
			if (targetObj == null || targetRender == null)
			{
				return;
			}

			if (inViewEvent != null && IsVisibleFrom(targetRender, camera))
			{
				Fsm.Event(inViewEvent);

				if (onlyOnce)
				{
					Finish();
				}
			}

			// Only one of the two events can fire per check, since both tests compute visibility
			// the same way. With onlyOnce, that event is followed by Finish.
			if (outViewEvent != null && !IsVisibleFrom(targetRender, camera))
			{
				Fsm.Event(outViewEvent);
				if (onlyOnce)
				{
					Finish();
				}
			}

		}

		bool IsVisibleFrom(Renderer renderer, Camera camera)
		{
			// This is an axis-aligned bounds test against the six frustum planes: bounds that are
			// partly inside count as visible, and occluders are ignored.
			Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
			return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
		}
	}
}
