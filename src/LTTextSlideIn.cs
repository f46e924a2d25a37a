/*
 * Slides a UI element between startPos and endPos in local space while fading its Graphic alpha,
 * after a start delay. startIntro and startOutro set origin and destination and enable the
 * component. Update then advances the slide until progress reaches 1, when the element snaps to
 * the destination, the status becomes Show or Hide, and the component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("BRAREDOR/Anima/LTTextSlideIn")]

public class LTTextSlideIn : MonoBehaviour
{
	public Vector3 startPos;
	public Vector3 endPos;
	public float timeToStart;
	public float timeCount;
	public float startSpeed;
	public float maxSpeed;
	public float startAlpha = 0f;
	public float endAlpha = 1f;
	public bool resetOnEnable = true;
	public bool startOnEnable = false;
	
	public STATUS mStatus = STATUS.Hide;
	public SLIDEMODE mSlideMode = SLIDEMODE.TIME;
	
	private Vector3 different;
	private float startTime;
	private float deltaTime;
	private float  slideAcceleration;
	private float  destAlpha;
	private Vector3 destPos;
	private float  oriAlpha;
	private Vector3 oriPos;
	private float  distance;
	private Graphic widget;
	private float speed;
	private bool starting;
	
	public enum SLIDEMODE
	{
		TIME,
		DISTANCE,
		ACCELERATE	
	}

	public enum STATUS
	{
		Intro,
		Outro,
		Hide,
		Show,
	}

	void Awake ()
	{
		// Distance and acceleration are computed once here, so later changes to positions or
		// speeds alter the path but not the acceleration.
		distance = (endPos - startPos).sqrMagnitude;
		distance = Mathf.Sqrt (distance);
		
		startTime = timeToStart;
		
		widget = GetComponent<Graphic> ();
		
		switch (mSlideMode) {
			case SLIDEMODE.TIME:
				// In TIME mode this is the rate per second at which speed rises from startSpeed
				// towards maxSpeed over timeCount. ACCELERATE mode leaves it at zero.
				slideAcceleration = (maxSpeed - startSpeed) / timeCount;
			break;
			case SLIDEMODE.DISTANCE:
				// DISTANCE mode solves s = v0·t + a·t²/2 for the acceleration that covers the
				// distance in timeCount seconds. Example: distance 10, startSpeed 2 and timeCount
				// 2 give a = 2·(10 − 4)/4 = 3.
				slideAcceleration = 2f * (distance - startSpeed * timeCount) / Mathf.Pow (timeCount, 2f);
			break;
		}
	}

	void OnEnable ()
	{
		if (resetOnEnable){
			reset ();
		}
		
		if (startOnEnable) {
			startIntro ();
		}
		else if (!starting){
			// starting is true only inside startIntro or startOutro while they enable the
			// component, so their enabling survives. Any other enable without startOnEnable turns
			// the component off again.
			enabled = false;
		}
	}
	
	void Update ()
	{
		switch (mStatus)
		{
			case STATUS.Intro:
			case STATUS.Outro:
				slide ();
			break;
		}
	}
	
	void reset ()
	{
		speed = startSpeed;
		startTime = timeToStart;
		deltaTime = 0;
		destPos = endPos;
		oriPos = startPos;
		
		destAlpha = endAlpha;
		oriAlpha = startAlpha;
		
		mStatus = STATUS.Hide;
	}
	
	void slide ()
	{
		float deltaTimeInFrame = Time.deltaTime;
		// The timeToStart delay counts down first, and no position or alpha changes until it runs
		// out.
		if (startTime > 0f) {
			startTime -= deltaTimeInFrame;
		}
		else{
			deltaTime += deltaTimeInFrame; //从此开始计时
			
			Vector3 out_vect;
			float out_alpha;
			
			float pos_rate;
			
			if (mSlideMode == SLIDEMODE.TIME){
				speed += slideAcceleration * deltaTimeInFrame; //加速度要计算，否则速度为线性
				// Progress here is current speed times elapsed time over timeCount. Example: with
				// startSpeed and maxSpeed both 1 it reaches 1 exactly at timeCount.
				pos_rate = speed * deltaTime / timeCount;
				
			}else{
				// Other modes use distance covered over total distance. ACCELERATE has zero
				// acceleration, so this is startSpeed·t/distance.
				float s = startSpeed * deltaTime + slideAcceleration * Mathf.Pow (deltaTime, 2f) / 2;
				pos_rate = s / distance;
			}
			
			out_vect = Vector3.Lerp (oriPos, destPos, pos_rate);
			out_alpha = Mathf.Lerp (oriAlpha, destAlpha, pos_rate);
			
			// Abs also covers a negative rate; the element is snapped exactly onto the target
			// because the rate may overshoot 1.
			if (Mathf.Abs (pos_rate) >= 1){
				transform.localPosition = destPos;
				
				if (widget != null) {
					widget.CrossFadeAlpha (destAlpha, 0f, true);
				}
				
				if (mStatus == STATUS.Intro){
					mStatus = STATUS.Show;
				}
				else if (mStatus == STATUS.Outro){
					mStatus = STATUS.Hide;
				}
				
				enabled = false;
			}
			else{
				transform.localPosition = out_vect;
				
				if (widget != null) {
					widget.CrossFadeAlpha (out_alpha, 0f, true);
				}
			}
		}
	}
	
	public void startIntro ()
	{
		starting = true;
		enabled = true;
		starting = false;
		mStatus = STATUS.Intro;
		
		deltaTime = 0;
		destPos = endPos;
		destAlpha = endAlpha;
		oriPos = startPos;
		oriAlpha = startAlpha;
		speed = startSpeed;
		different = destPos - oriPos;
		transform.localPosition = oriPos;
		
		if (widget != null) {
			widget.CrossFadeAlpha (oriAlpha, 0f, true);
		}
	}
	
	public void startOutro ()
	{
		starting = true;
		enabled = true;
		starting = false;
		mStatus = STATUS.Outro;
		
		deltaTime = 0;
		destPos = startPos;
		destAlpha = startAlpha;
		oriPos = endPos;
		oriAlpha = endAlpha;
		// Origin and destination are swapped for the outro and speed begins at maxSpeed.
		speed = maxSpeed;
		different = destPos - oriPos;
		transform.localPosition = oriPos;
		
		if (widget != null) {
			widget.CrossFadeAlpha (oriAlpha, 0f, true);
		}
	}
}
