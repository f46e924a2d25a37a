/*
 * Drives a pet model that follows a character: it attaches an AnimatorControl to the model child,
 * finds the level dress objects and two trail particle objects, and turns game events into pet
 * animations. Awake registers listeners for animator and acceleration events, and OnDestroy
 * removes them. Init or init must run first, because they create aniControl; init also binds the
 * character that event filtering and Update depend on. Update passes the character's speed to the
 * animator every frame and, on a timer, may randomly swap the run animation. A private isSkilling
 * flag is set when a pet-launched skill starts and cleared in onSkillEnd, and while set it blocks
 * movement animations.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetModelController : MonoBehaviour
{
	public CharacterControl			charactorCtrl;

	public AnimatorControl 			aniControl 					= null;

	public  GameObject 				modelObject; // 這個要當作動畫對象

	/// <summary>
	/// Seconds between chances to swap the run animation in Update.
	/// </summary>
	public 	float					changeRunAniTime 			= 3;
	/// <summary>
	/// Random.Range(0, 100) gives 0..99 and the test is prob &lt;= this value, so 60 passes on 61
	/// of 100 rolls.
	/// </summary>
	public 	int						changeRunAniProb 			= 60;

	public 	GameObject 				normalParticle;
	public 	GameObject 				skillParticle;
	public 	GameObject[] 			petDress;
	public 	AudioClip 				skillAudio;
	public 	RuntimeAnimatorController petController;

	/// <summary>
	/// Captured in Awake and restored when the character lands (Fall_To_Ground).
	/// </summary>
	Vector3 originalPos = Vector3.zero;
	Vector3 flyOffsetPos = new Vector3(0,0,0);
	private string 					normalParticleName 			= "lizi_pettrail";
	private string 					skillParticleName 			= "trail_pet2";

	/// <summary>
	/// -1 means unset; updatePetDress then fills it from GameDataManager.
	/// </summary>
	int 	petId = -1;
	
	/// <summary>
	/// Parent's local scale, captured once; Vector3.zero means not captured yet, so the first of
	/// Init, init or onSkillStartAniStart to run sets it.
	/// </summary>
	Vector3 petOriginalVec = Vector3.zero;
	
	public void AutoFit()
	{
		HowinLog.Log("PetModelController::AutoFit");
		
		// The first child is treated as the model root for every search below.
		Transform modelTr = transform.GetChild(0);
		Transform	particlesTr = null;
		
		// Only builds the dress list from children named level1..levelN when the inspector array
		// is empty or its first slot is null; slot i gets "level(i+1)", and missing children leave
		// null slots.
		if(petDress == null || petDress.Length == 0 || petDress[0] == null)
		{
			petDress = new GameObject[PetModelCtrl.MaxPetLevel];
			for(int i = 0; i < PetModelCtrl.MaxPetLevel; i++)
			{
				particlesTr = modelTr.FindChild("level" + (i+1));
				if(particlesTr != null)
					petDress[i] = particlesTr.gameObject;
			}
		}
		
		// Depth-first search, so trail particles may sit anywhere under the model.
		particlesTr = FindChildByName(modelTr, normalParticleName);
		if(particlesTr != null)
			normalParticle = particlesTr.gameObject;
		
		particlesTr = FindChildByName(modelTr, skillParticleName);
		if(particlesTr != null)
			skillParticle = particlesTr.gameObject;
		if(aniControl != null)
			aniControl.Init(petController);
	}
	
	public void playIdleAni(int id)
	{
		aniControl.playIdle(id);
	}

	public void playTouch()
	{
		aniControl.playTouch();
	}
	
	public bool IsIdlePlaying()
	{
		// True unless layer 0 is in the "Change" state and has finished a full pass: in Change at
		// normalizedTime 0.5 gives true, at 1.2 gives false, and any other state gives true.
		return !aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName("Change") || aniControl.animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;
		
	}
	
	public void	playLevelUp()
	{
		aniControl.playLevelUp();
	}
	
	public void  playEquipedIdle()
	{
		playIdleAni(0);
	}
	
	public void PlaySelectAnima()
	{
		aniControl.playSelectRoleAni(1, -1);
	}
	
	public void	PlayUpgradeAnima()
	{
		HowinLog.Log("PlayUpgradeAnima__Pet:" + petId);
	}
	
	public void onSkillStartAniStart()
	{
		// Switches to the skill trail, tells the bound character's skill controller the start
		// animation began, and plays the skill sound only when both the clip and MusicManager
		// exist.
		if(petOriginalVec == Vector3.zero && 
		   gameObject.transform.parent != null)
			petOriginalVec = gameObject.transform.parent.localScale;
		playSkillParticle();
		charactorCtrl.character.skillCtrl.onSkillStartAniStart(0f);
		if(skillAudio != null && MusicManager.instance != null)
		{
			MusicManager.instance.Play(skillAudio);
		}
	}
	
	public void onSkillStartAniOver()
	{
		playNormalParticle();
		charactorCtrl.character.skillCtrl.onSkillStartAniOver();
	}

	public void onSkillEnd()
	{
		// Clearing the flag lets movement events drive animations again.
		aniControl.stopSkill();
		isSkilling = false;
	}
	
	public void onSkillEndAniStart()
	{
		HowinLog.Log("onSkillEndAniStart");
	}
	// 技能结束之后
	public void onSkillEndAniOver()
	{
		HowinLog.Log("onSkillEndAniOver");
	}

	public void stopAllParticle()
	{
		if(normalParticle != null) normalParticle.SetActive(false);
		if(skillParticle != null) skillParticle.SetActive(false);
	}
	
	public void playNormalParticle()
	{
		if(normalParticle) normalParticle.SetActive(true);
		if(skillParticle) skillParticle.SetActive(false);
	}
	
	public void playSkillParticle()
	{
		if(skillParticle) skillParticle.SetActive(true);
		if(normalParticle) normalParticle.SetActive(false);
	}

	public void setPetId(int _petId)
	{
		petId = _petId;
	}

	/// <summary>
	/// Levels are 1-based, so level 3 shows only petDress[2]; level 0 or one past the array length
	/// hides every dress.
	/// </summary>
	public void UpdateSkin(int _level)
	{
		_level--;
		for (int i = 0; i < petDress.Length; ++i)
		{
			if(petDress[i] == null)
				continue;
			petDress[i].SetActive(_level == i);
		}
	}
	
	/// <summary>
	/// Same selection as UpdateSkin, but the level comes from the PetLevel item, and nothing
	/// happens when no PetManager exists.
	/// </summary>
	public void updatePetDress()
	{
		if(PetManager.SharedPetManager() != null)
		{
			if(petId == -1)
				petId = GameDataManager.getCurrentPetIndex();
			int level = ItemManager.instance.GetItem(ItemID.PetLevel).Level;
			level--;
			for (int i = 0; i < petDress.Length; ++i)
			{
				if(petDress[i] == null)
					continue;
				petDress[i].SetActive(level == i);
			}
		}	
	}
	
	void Awake()
	{
		originalPos = transform.localPosition;
		// Registered before init, so events can arrive while aniControl is still null;
		// onAnimatorEvent returns early in that case.
		GameEventDispatcher.addListener("Player_Animator_Evt",  new OnGameEvent(onAnimatorEvent));
		GameEventDispatcher.addListener("CHARACTER_ACC_EVT",  new OnGameEvent(onAccEvent));
	}
	public void Init(int _petId)
	{
		petId = _petId;
		if(petOriginalVec == Vector3.zero && 
		   gameObject.transform.parent != null)
			petOriginalVec = gameObject.transform.parent.localScale;
		getAnimatorCtrl();
	}

	/// <summary>
	/// Acts only when no AnimatorControl is assigned: it defaults the model to the first child,
	/// adds a new AnimatorControl there, then runs AutoFit, which also initialises it with
	/// petController.
	/// </summary>
	void getAnimatorCtrl()
	{
		if(aniControl == null)
		{
			if(modelObject == null)
			{
				if(transform.childCount > 0)
				{
					if(modelObject == null) modelObject = transform.GetChild(0).gameObject;
					if(modelObject == null) modelObject = transform.FindChild("Pet").gameObject;
				}
			}
			
			aniControl = modelObject.AddComponent<AnimatorControl>();
			AutoFit();
		}
	}
	
	public void init(CharacterControl _charactorCtrl = null)
	{
		
		charactorCtrl = _charactorCtrl;
		
		if(charactorCtrl == null)
			charactorCtrl = PlayerControl.Instance;
		playNormalParticle();
		if(petOriginalVec == Vector3.zero && 
		   gameObject.transform.parent != null)
			petOriginalVec = gameObject.transform.parent.localScale;
		getAnimatorCtrl();
		updatePetDress();
	}

	void OnDestroy()
	{
		GameEventDispatcher.removeListener("Player_Animator_Evt",  new OnGameEvent(onAnimatorEvent));
		GameEventDispatcher.removeListener("CHARACTER_ACC_EVT",  new OnGameEvent(onAccEvent));
	}

	public void onAccEvent(object obj, GameEvent evt)
	{
		if(isSkilling) return;
		// Reacts only to acceleration of this pet's own character.
		if((evt as CharacterAccEvent).characterCtrl != charactorCtrl) return;
		if((evt as CharacterAccEvent).isAcc)
		{
			
			if(aniControl)
				aniControl.playAcc();
		}
	}
	
	public void onAnimatorEvent(object obj, GameEvent evt) 
	{
		if(aniControl == null) return;
		// A null sender with Pet_Idle is handled for every pet: trails stop and idle plays; other
		// null-sender events pass on to the sender check below.
		if(obj == null)
		{
			if((evt as AnimatorEvent).eventType == AnimatorEventType.Pet_Idle)
			{
				stopAllParticle();
				aniControl.playIdle((evt as AnimatorEvent).param);
				return;
			}
		}

		if(obj != charactorCtrl) return;
		
		AnimatorEvent anEvt = evt as AnimatorEvent;
		if(anEvt == null) 
			return;
		if(aniControl == null) 
			return;
		
		switch(anEvt.eventType)
		{
			case AnimatorEventType.HighJump:
				if(isSkilling) return;
				aniControl.playHighJump();
				break;
			
			case AnimatorEventType.Fall_To_Ground:
				if(isSkilling) return;
				aniControl.playFallToGround();
				// Landing snaps the pet back to its Awake position.
				transform.localPosition = originalPos;
				break;
			
			case AnimatorEventType.Rise_To_Air:
				if(isSkilling) return;
				aniControl.playRiseToAir();
				break;
			
			case AnimatorEventType.Jump:
				if(isSkilling) return;
				aniControl.playJump();
				break;
			
			case AnimatorEventType.Roll:
				if(isSkilling) return;
				aniControl.playRoll();
				break;
			
			case AnimatorEventType.Turn_Left:
				if(isSkilling) return;
				aniControl.playTurnLeft(0);
				break;
			
			case AnimatorEventType.Turn_Right:
				if(isSkilling) return;
				aniControl.playTurnRight(0);
				break;
			
			case AnimatorEventType.Hurt:
				break;
			
			case AnimatorEventType.Resurrection:
				
				break;
			
			case AnimatorEventType.Use_Skill:
				// Enters skill mode only when the current skill's launcher is the pet; param picks
				// the skill animation.
				if(SkillManager.Instance != null && SkillManager.Instance.player.skillControl != null && SkillManager.Instance.player.skillControl.skillLauncher == SkillLauncher.PET)
				{
					isSkilling = true;
					aniControl.playSkillAni(anEvt.param);
				}
				break;
			
			case AnimatorEventType.Pet_Idle:
				aniControl.playIdle(anEvt.param);
				break;
			
			case AnimatorEventType.Touch:
				aniControl.playTouch();
				break;
			
			case AnimatorEventType.Dead:
				
				break;
			
			case AnimatorEventType.SpeedChange:
				
				break;
		}
	}
	
	public void    playPetRollAroundPlayer()
	{
		// Started by name, so StopCoroutine with the same name can cancel it before the 0.3 s
		// delay ends and run animation 1 plays.
		StartCoroutine("doPlayPetAroundPlayerAni");
	}
	
	System.Collections.IEnumerator  doPlayPetAroundPlayerAni()
	{
		yield return new WaitForSeconds(0.3f);
		if(aniControl != null)
			aniControl.changeRunAni(1);
	}

	void Update()
	{
		if(charactorCtrl == null) return;

		if(aniControl != null)
			aniControl.onSpeedChange(Mathf.FloorToInt(charactorCtrl.currentSpeed));

		tempT += Time.deltaTime;
		if(tempT >= changeRunAniTime)
		{
			tempT = 0;
			
			int prob = Random.Range(0, 100);
			if(prob <= changeRunAniProb)
			{
				// The integer Random.Range excludes its max, so id is 1 or 2.
				int id = Random.Range(1, 3);
				if(aniControl != null)
					aniControl.changeRunAni(id);
				
			}
		}
	}
	
	
	
	/// <summary>
	/// Pre-order depth-first search that also tests tr itself and returns the first match, or null.
	/// </summary>
	Transform FindChildByName(Transform tr, string childName)
	{
		if(tr.name == childName)
			return tr;
		else
		{
			for(int i = 0; i < tr.childCount; i++)
			{
				Transform t1 = FindChildByName(tr.GetChild(i), childName);
				if(t1 != null)
					return t1;
			}
			return null;
		}
		
	}
	
	private bool isSkilling = false;
	private float tempT = 0;
}
