/*
 * Flying melon that homes in on the player and can be sliced by swiping over it. init locks player
 * control and starts doThrow, which each frame aims at the player, tilts the flight upward, slows
 * time as the distance closes, and allows cutting once time scale is 0.5 or below. While the
 * pointer is held, entering the collider calls onCut, which drops coins and, past cutCount cuts,
 * reports onMelonDied to the owning CutMelonControl. Reaching the player reports onHitPlayer
 * instead. destroyThis restores control and time scale, magnetises the dropped coins and destroys
 * the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CuterItem : MonoBehaviour {
	
	private CutMelonControl target;
	public AnimationCurve aniCurve = new AnimationCurve(new Keyframe(0f,0f), new Keyframe(0.8f, 1.5f),new Keyframe(1f, 1f));

	private int curCutCount = 0;
	private bool isPress = false;
	private bool isCanMove = false;
	private bool isCanCut = false;
	private List<GameObject> coinList = null;
	private Transform mTrans;
	private Transform playerTrans;
	
	private CuterProperty cuterProperty;
	
	private bool isShowToturial = false;
	/// <summary>
	/// Seconds spent while cutting is allowed; Update destroys the item once this reaches 10.
	/// </summary>
	private float fixTime = 0;
	
    #region [控制逻辑]***************************************************************************************************
	private Vector2 startPos = Vector2.zero;
	public void init(CutMelonControl target, CuterProperty cuterProperty)
	{
		mTrans = this.transform;
		playerTrans = PlayerControl.Instance.transform;
		this.target = target;
		this.cuterProperty = cuterProperty;
		
		
		coinList = new List<GameObject>();
		isShowToturial = false;
		isCanMove = true;
		isCanCut = false;
		PlayerControl.Instance.characterState.canControl = false;
		PlayerControl.Instance.character.isCanControl = false;
		// Control is taken from the player before the throw starts; destroyThis gives it back.
		StartCoroutine("doThrow");
	}
	public void destroyThis()
	{
		PlayerControl.Instance.characterState.canControl = true;
		PlayerControl.Instance.character.isCanControl = true;
		collectAllCoin();
		StopCoroutine("doThrow");
		isCanMove = true;
		isCanCut = false;
		playerTrans = null;
		target = null;
		if(coinList!=null)coinList.Clear();
		coinList = null;
		Time.timeScale = 1;//时间减速还原
		
		if(gameObject)Destroy(gameObject);
	}
	/// <summary>
	/// Also runs when the object is destroyed by other means, so player control and time scale are
	/// restored either way.
	/// </summary>
	void OnDestroy(){
		destroyThis();
	}
	void OnEnable(){
		// A non-null coinList means init has already run, so being re-enabled tears the item down.
		if(coinList != null)destroyThis();
	}
	
	public IEnumerator doThrow()
	{
		// Starting distance to the player, the reference for both the arc tilt and the slow-motion
		// ramp.
		float tmpDistance = Vector3.Distance(mTrans.position, playerTrans.position);
		while (isCanMove)
		{
			if(playerTrans != null)
			{
				float tmpSpeed = PlayerControl.Instance.currentSpeed;
				Vector3 targetPosition = playerTrans.position;
				mTrans.LookAt(targetPosition);//瞄准玩家
				// Current-to-starting distance ratio, floored at 1, times 45 degrees. At the start
				// this gives 45, which is clamped to throwHeight (17 by default), so the item
				// pitches up 17 degrees.
				float scalingfactor = Mathf.Max(1f, Vector3.Distance(mTrans.position, targetPosition) / tmpDistance) * 45f;
				float throwMaxHeigth = cuterProperty.throwHeight;
				mTrans.rotation = mTrans.rotation 
								* Quaternion.Euler(Mathf.Clamp(-scalingfactor, -throwMaxHeigth, throwMaxHeigth), 0, 0);
				float tmpNowDistance = Vector3.Distance(mTrans.position, playerTrans.position);
				// Inside slowEndDistance time runs normally; between slowEndDistance and
				// slowStartDistance it slows down.
				if(tmpNowDistance < cuterProperty.slowEndDistance)
					Time.timeScale = 1;
				else if(tmpNowDistance < cuterProperty.slowStartDistance)
				{
					if(!isShowToturial)
					{
						isShowToturial = true;
						if(TutorialManager.instance) 
						{
							TutorialManager.instance.ShowTutorial(Gesture.CUT);
						}
					}
					// With a starting distance of 70 and a current distance of 16, this is 1 -
					// 54/70*1.2 ≈ 0.07; it never goes below 0.03.
					Time.timeScale = Mathf.Max(1 - (tmpDistance-tmpNowDistance) / tmpDistance * 1.2f, 0.03f);
				}
				// For a start of 70, the scale reaches 0.5 after about 29 units covered; the
				// slowdown only applies inside slowStartDistance.
				isCanCut = Time.timeScale <= 0.5f;//允许点击西瓜
				// Within 2 units counts as a hit. Otherwise the item advances by the player's
				// speed times deltaTime, capped at the remaining distance so it never overshoots.
				if(tmpNowDistance < 2f)//击中
				{
					Time.timeScale = 1;//时间减速还原
					target.onHitPlayer();
				}
				else
					mTrans.Translate(Vector3.forward * Mathf.Min(tmpSpeed * Time.deltaTime, tmpNowDistance));
			}
			yield return null;
		}
	}
	#endregion
	
	#region [功能函数]***************************************************************************************************
	private void onCut()
	{
		curCutCount++;
		if(cuterProperty.cutSound && MusicManager.instance)MusicManager.instance.Play(cuterProperty.cutSound);
		// With the default cutCount of 10, the melon dies on the 11th cut; coins still drop on
		// that cut.
		if (curCutCount > cuterProperty.cutCount)
		{
			Time.timeScale = 1;//时间减速还原
			if(target)target.onMelonDied();
		}
		//掉金币
		GameObject obj =null ;
		Vector3 Ahh = Vector3.zero;
		// Radius and base angle are drawn once per cut, so coins from one cut share a ring around
		// the item.
		float radius = Random.Range(2f, 4f);
		float add = Random.Range(0, 360);
		
		for (int i = 0; i < cuterProperty.dropCoinPerCut; i++)
		{
			if (coinList == null)
			{
				// coinList is null after collectAllCoin or destroyThis, so no coins spawn then.
				continue;
			}
            obj = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, 1);
			if (obj != null)
			{
                obj.GetComponent<PickupSpawn>().Init(true, null);
                Obstacles gp = GroundManager.instance.curGround.GetComponent<Obstacles>();
                // The coin is placed on the ring and rotated around the item by the base angle
                // plus up to one slice of jitter (72 degrees with 5 coins). Its ring position is
                // kept in Ahh, and the coin is moved back to the item's centre before activation.
                obj.transform.position = mTrans.position + mTrans.right*radius;
                obj.transform.rotation = Quaternion.identity;
                obj.transform.RotateAround(mTrans.position, obj.transform.up * 10, add + Random.Range(-360 / cuterProperty.dropCoinPerCut, 360 / cuterProperty.dropCoinPerCut));
                Ahh = obj.transform.position;
                obj.transform.position = mTrans.position;
                obj.SetActive(true);
                // Registers the coin with the current ground's active obstacle group when one
                // exists.
                if(gp != null && gp.obstacle[gp.ID] != null) {
                    gp.obstacle[gp.ID].GetComponent<ObstacleGroup>().addPickupSpawnToList(obj, false);
                }
                coinList.Add(obj);
            }
		}
	}
	public void collectAllCoin()
	{
		if(coinList == null)return;
		foreach(GameObject coin in coinList)
		{
			// Every dropped coin gets its magnet set, then the list is dropped so later cuts spawn
			// nothing.
			coin.GetComponent<PickupSpawn>().startMagnet = true;
		}
		coinList.Clear();
		coinList = null;
	}
		
	#region [外部控制]

	void OnMouseEnter()
	{
		// A cut counts only when the pointer enters the collider while pressed, so each entry
		// during a swipe is one cut.
		if (isPress)
		{
			if (cuterProperty == null) return;
			onCut();
		}
	}
	#endregion
    #endregion
    
    #region [输入检测]***************************************************************************************************
    void Update()
    {
		if(!isCanCut)return;
		fixTime += Time.deltaTime;
		// Counted with scaled deltaTime, so under slow motion the 10 seconds last longer in real
		// time.
		if(fixTime >= 10)//长时间没按
		{
			destroyThis();
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isPress = true;
                HowinLog.Log("MouseDown:" + startPos);
            }
            if (Input.GetMouseButtonUp(0))
            {
                isPress = false;
                HowinLog.Log("MouseUp");
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                isPress = true;
                HowinLog.Log("MouseDown:" + startPos);
            }
            if (Input.touchCount == 0)
            {
                isPress = false;
                HowinLog.Log("MouseUp");
            }
        }
    }
    #endregion
}
