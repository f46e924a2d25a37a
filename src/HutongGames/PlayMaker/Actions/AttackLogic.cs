/*
 * Drives a repeating attack for a PlayMaker state. Entering picks self and the target
 * (targetObject, or the object tagged Player when it is unset), then cross-fades the attack clip
 * on the owner's Animation. Each update turns self toward the target and times a cycle against the
 * clip length, applying one hit per cycle: an OnHurt message for 近战, or CreateBullet for 远程. An
 * attackTimes of 0 repeats forever; otherwise cycles are counted until AfterAllAttackEvent is
 * sent.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[TooltipAttribute("攻击逻辑")]
	[ActionCategoryAttribute((ActionCategory)46)]

	public class AttackLogic : ComponentAction<Animation>
	{
		[CheckForComponentAttribute(typeof(Animation))]
		[RequiredFieldAttribute]
		[TooltipAttribute("动画对象")]
		public FsmOwnerDefault gameObject;


		[TooltipAttribute("攻击目标对象")]
		public FsmGameObject targetObject;

		[UIHintAttribute(UIHint.Variable)]
		[TooltipAttribute("攻击动画名")]
		public FsmString attackAnimName;

		[TooltipAttribute("攻击类型")]
		public MonsterAttakType attackType;

		[TooltipAttribute("子弹预制体")]
		public FsmGameObject bulletPrefab;


		[TooltipAttribute("子弹速度")]
		public FsmFloat bulletSpeed = 25;

		[TooltipAttribute("子弹偏移")]
		public FsmFloat bulletOffset = 4;

		[TooltipAttribute("开火特效预制体")]
		public FsmGameObject fireParticle;

		[TooltipAttribute("子弹发射点")]
		public FsmGameObject firePos;

		[TooltipAttribute("攻击伤害")]
		public FsmFloat damage = 1;

		[TooltipAttribute("执行攻击逻辑的时间点")]
		public FsmFloat attackTime = 0.3f;

		[TooltipAttribute("攻击次数，0表示无限次")]
		public FsmInt attackTimes = 1;

		[TooltipAttribute("命中率（远程攻击有效）")]
		public FsmFloat hitRate = 0.2f;


		[TooltipAttribute("做完一次攻击后过渡")]
		public FsmEvent AfterAttackEvent;

		[TooltipAttribute("做完所有攻击后过渡")]
		public FsmEvent AfterAllAttackEvent;

		/// <summary>
		/// Seconds into the current attack cycle.
		/// </summary>
		float timer;

		Transform self;
		Transform firePoint;
		Transform targetTrans;
		/// <summary>
		/// Count of completed attack cycles. OnEnter does not clear it; it is zeroed only when it
		/// reaches attackTimes, so a partial count carries over into the next entry.
		/// </summary>
		int attackCount;

		AnimationState anim;

		/// <summary>
		/// Set once the current cycle's hit has been applied, so each cycle applies at most one
		/// hit.
		/// </summary>
		bool attacked;

		Vector3 targetPos;


		Vector3 TempFireTargetPos;

		public override void Reset()
		{

		}

		public override void OnEnter()
		{
			timer = 0;


			if(attackType == MonsterAttakType.远程)
			{
				// firePos must hold an object in the 远程 case, because its transform is read
				// without a null check.
				firePoint = firePos.Value.transform;
			}

			attacked = false;

			if(self == null)
			{
				self = Fsm.GetOwnerDefaultTarget(gameObject).transform;
			}

			// When targetObject is not set, the object tagged Player is used. Otherwise
			// targetObject is used.
			if(targetObject.Value == null)
			{
				targetTrans = GameObject.FindGameObjectWithTag("Player").transform;


			}
			else{
				targetTrans = targetObject.Value.transform;
			}
	

			DoPlayAnimation();
		}

		void DoPlayAnimation()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (!UpdateCache(go))
			{
				Finish();
				return;
			}

			if (string.IsNullOrEmpty(attackAnimName.Value))
			{
				LogWarning("Missing animName!");
				Finish();
				return;
			}

			anim = animation[attackAnimName.Value];
			if (anim == null)
			{
				LogWarning("Missing animation: " + attackAnimName.Value);
				Finish();
				return;
			}

			animation.CrossFade(attackAnimName.Value, 0.1f, PlayMode.StopAll);
		}


		public override void OnUpdate()
		{

			// With attackTimes 3, AfterAttackEvent follows cycles 1 and 2. Once the third cycle
			// makes attackCount 3, this branch zeroes the count and sends AfterAllAttackEvent
			// instead of attacking.
			if (attackTimes.Value == 0)
			{
				DoAttack();
			}
			else if (attackCount == attackTimes.Value)
			{
				attackCount = 0;
				Fsm.Event(AfterAllAttackEvent);
				
			}
			else
			{

				DoAttack();
			}
			
			
		}

		void DoAttack()
		{

			self.rotation = Quaternion.Lerp(self.rotation, Quaternion.LookRotation(targetTrans.position - self.position), Time.deltaTime * 3);

			if (attackType == MonsterAttakType.近战)
			{
				timer += Time.deltaTime;

				// With a 1 second clip and attackTime 0.3, the hit lands once timer passes 0.3 s
				// and the cycle ends past 0.9 s. With an attackTime of 0.9 or more, the end branch
				// runs before any hit.
				if (timer > attackTime.Value * anim.length && !attacked)
				{

					Debug.Log("击中目标");

					targetTrans.SendMessageUpwards("OnHurt", damage.Value);
					attacked = true;
				}
				else if (timer > anim.length * 0.9f)
				{
					timer = 0;
					attacked = false;
					attackCount++;

					if (attackTimes.Value == 0)
					{
						if (AfterAttackEvent != null)
						{
							Fsm.Event(AfterAttackEvent);
						}
					}
					else
					{
						if (attackCount < attackTimes.Value && AfterAttackEvent != null)
						{
							Fsm.Event(AfterAttackEvent);
						}
					}

				}

			}
			else if (attackType == MonsterAttakType.远程)
			{
				timer += Time.deltaTime;

				if (timer > attackTime.Value * anim.length && !attacked)
				{
					CreateBullet();
					attacked = true;
				}
				else if (timer > anim.length * 0.9f)
				{
					// Rewinding the clip makes it replay for the next shot; the 近战 branch leaves
					// the clip time alone.
					animation[attackAnimName.Value].time  = 0;

					timer = 0;
					attacked = false;
					attackCount++;

					if (attackTimes.Value == 0)
					{
						if (AfterAttackEvent != null)
						{
							Fsm.Event(AfterAttackEvent);
						}
					}
					else
					{
						if (attackCount < attackTimes.Value && AfterAttackEvent != null)
						{
							Fsm.Event(AfterAttackEvent);
						}
					}
				}

			}
		}


		void CreateBullet()
		{
			Debug.Log("CreateBullet");
		}
	}

}
