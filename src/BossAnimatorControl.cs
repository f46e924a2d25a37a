/*
 * Sends boss animation parameters to every Animator in animList so that several models play in
 * step. Each public setter pairs a parameter value with its trigger, or, for PlayerInd, sets only
 * the integer.
 */
using UnityEngine;
using Howin;

public class BossAnimatorControl : MonoBehaviour {
	[HowinInspectorLabel("动画控制器")]
	public Animator[] animList;

	/// <summary>
	/// These helpers do nothing when animList is null or empty, so a boss without animators still
	/// runs.
	/// </summary>
	private void SetInteger(string key,int val) {
		if (animList == null || animList.Length == 0)
			return;
		for (int i = 0;i < animList.Length;i++) {
			animList [i].SetInteger (key, val);
		}
	}
	private void SetTrigger(string key) {
		if (animList == null || animList.Length == 0)
			return;
		for (int i = 0;i < animList.Length;i++) {
			animList [i].SetTrigger (key);
		}
	}
	private void SetFloat(string key,float val) {
		if (animList == null || animList.Length == 0)
			return;
		for (int i = 0;i < animList.Length;i++) {
			animList [i].SetFloat (key, val);
		}
	}

	public void SetAttack(int attackIndVal) {
		SetInteger ("AttackInd", attackIndVal);
		SetTrigger ("IsAttack");
	}

	/// <summary>
	/// The BossState enum is cast to its integer, so the MovieState conditions in the Animator must
	/// follow the enum's order.
	/// </summary>
	public void SetMovieState(BossState bossState) {
		SetTrigger ("IsMovie");
		SetInteger ("MovieState", (int)bossState);
    }

    /// <summary>
    /// BossHurtType is likewise cast to an integer for HurtInd.
    /// </summary>
    public void SetHurtInd(BossHurtType hurtTypeVal)
    {
		SetInteger ("HurtInd", (int)hurtTypeVal);
		SetTrigger ("IsHurt");
    }

	public void SetAttackBossState(BossAttackAnimState typeVal)
    {
		SetInteger ("AttackBossState", (int)typeVal);
		SetTrigger ("AttackBossTrigger");
	}

	public void SetPlayerInd(int playerId)
    {
		SetInteger ("PlayerInd", playerId);
    }
}
