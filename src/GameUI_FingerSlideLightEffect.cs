/*
 * While active, draws a trail that follows the pointer and fires pooled hit particles as it
 * slides. Update reads the first touch on mobile or the mouse in the editor and turns it into a
 * 0–1 viewport position. It moves the trail object there and shows or hides it on press and
 * release. Each time the pointer has travelled HitLength in viewport units since the last hit, the
 * next pooled particle plays at a random marker, turned along the slide direction, and the combo
 * counter grows by 3.
 */
using UnityEngine;
using System.Collections;

public class GameUI_FingerSlideLightEffect : MonoBehaviour {
	public float HideDelay = 0.1f;

	[DortanorInspectorLabel("滑屏跟随特效对象")]
	public Transform SlideEffect;
	[SerializeField]
	private bool _isActive = false;
	/// <summary>
	/// 激活标记_激活状态时，屏幕点击时会显示光迹特效
	/// </summary>
	public bool isActive{
		get{
			return _isActive;
		}
		set{
			_isActive = value;
			// Runs on every assignment of true, including when the effect is already active.
			if (_isActive) {//开启激活时引导一次
				if (guid != null) {
					guid.TryStartGuid ();
				}
			}
		}
	}




	public int HitEffectBuffCount;
	[DortanorInspectorLabel("滑屏击中特效预制体")]
	public GameObject HitEffectPrefab;
	[DortanorInspectorLabel("滑屏击中特效位置")]
	public GameObject[] HitEffectPosition;
	[HideInInspector]
	public ParticleSystem[] HitEffectBuffList;

	public Gameui_ShootGuid guid;

	float TrailTime;
	TrailRenderer trailRender;
	Vector2 viewPort;
	Touch t;
	int lastHitParticalIndex = 0;
	Vector3 lastHitViewPort;
	public float HitLength;
	Vector3 prePos;
	public string hitSoundName;
	// Use this for initialization
	public void Start () {
		// The trail's configured lifetime is saved so ShowSlideEffect can restore it after a
		// release shortens it.
		trailRender = SlideEffect.GetComponent<TrailRenderer> ();
		TrailTime = trailRender.time;
		createList ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!isActive)
			return;
		if (Application.isMobilePlatform) {
			if (Input.touchCount > 0) {
				t = Input.GetTouch (0);
			}

			viewPort = new Vector2 (t.position.x / Screen.width, t.position.y / Screen.height);
			
			RefreshSliderEffect ();
			
			RefreshHitEffect ();
		}
		if (Application.isEditor) {
			bool tinput = Input.GetMouseButton (0);
			if (tinput) {
				viewPort = new Vector2 (Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
			}
			RefreshSliderEffect_Editor ();
			RefreshHitEffect_Editor ();
			// Saved after the hit check, so HitEffect compares this frame's mouse position with
			// the previous frame's.
			prePos = Input.mousePosition;
		}
	}

	//将Instantiate转换为预先制作的List
	void createList(){
		// The pool is built only when no particle list is already serialized; its size is
		// HitEffectBuffCount.
		if (HitEffectBuffList == null || HitEffectBuffList.Length == 0) {
			HitEffectBuffList = new ParticleSystem[HitEffectBuffCount];
			for (int i = 0; i < HitEffectBuffCount; i++) {
				HitEffectBuffList [i] = Object.Instantiate (HitEffectPrefab).GetComponent<ParticleSystem>();
				HitEffectBuffList [i].transform.parent = this.transform;
			}
		}
	}

	//刷新屏幕点击时光迹特效
	void RefreshSliderEffect(){
		if (Input.touchCount > 0) {
			if (t.phase == TouchPhase.Began) {
				ShowSlideEffect ();
			}
			
			if (t.phase == TouchPhase.Ended||t.phase == TouchPhase.Canceled) {

				// Shortening the trail lifetime to HideDelay lets the trail fade out before
				// DelayHideObject disables it.
				trailRender.time = HideDelay;
				StartCoroutine(DelayHideObject());
			}
			if (Input.touchCount > 0) {
				if (!SlideEffect.gameObject.activeInHierarchy) {
					ShowSlideEffect ();
				}
				SlideEffect.transform.localPosition = ShootInputManager.getPosInCanvas (viewPort);
			}
		}
	}
	void ShowSlideEffect(){

		trailRender.time = TrailTime;
		StopCoroutine (DelayHideObject ());
		SlideEffect.gameObject.SetActive (true);
	}
	//刷新屏幕点击时光迹特效_仅編辑器用
	void RefreshSliderEffect_Editor(){
		if (Input.GetMouseButtonDown (0)) {
			ShowSlideEffect ();
		}
		
		if (Input.GetMouseButtonUp (0)) {
			trailRender.time = 0.1f;
			StartCoroutine(DelayHideObject());
		}
		if (Input.GetMouseButton (0)) {
			if (!SlideEffect.gameObject.activeInHierarchy) {
				ShowSlideEffect ();
			}
			SlideEffect.transform.localPosition = ShootInputManager.getPosInCanvas (viewPort);
		}
	}

	IEnumerator DelayHideObject(){
		yield return new WaitForSeconds (HideDelay);
		SlideEffect.gameObject.SetActive (false);
	}

	//屏幕击中特效
	void RefreshHitEffect(){
		if (Input.touchCount > 0) {
			if (t.phase == TouchPhase.Began) {
				lastHitViewPort = viewPort;
			}
			if (t.phase == TouchPhase.Moved) {
				// Distance is in viewport fractions: with HitLength 0.1, moving from (0.2, 0.5) to
				// (0.35, 0.5) covers 0.15, so a hit fires and (0.35, 0.5) becomes the new
				// reference.
				if (Vector2.Distance (viewPort, lastHitViewPort) > HitLength) {
					lastHitViewPort = viewPort;
					HitEffect ();
				}
			}
		}
	}

	//屏幕击中特效_仅编辑器用
	void RefreshHitEffect_Editor(){
		if (Input.GetMouseButton (0)) {
			if (Input.GetMouseButtonDown (0)) {
				lastHitViewPort = viewPort;
			}
			
			if (Input.GetMouseButton (0)) {
				if (Vector2.Distance (viewPort, lastHitViewPort) > HitLength) {
					lastHitViewPort = viewPort;
					HitEffect ();
				}
			}
		}
	}

	//屏幕击中粒子方法
	void HitEffect(){
		// The ring index is advanced before use: with 5 buffers the order is 1, 2, 3, 4, 0, 1, so
		// HitEffectBuffCount must be above zero and match the array length.
		lastHitParticalIndex++;
		lastHitParticalIndex = HitEffectBuffCount == lastHitParticalIndex ? 0 : lastHitParticalIndex;
		HitEffectBuffList [lastHitParticalIndex].Play (true);
		// The particle is placed at a randomly chosen HitEffectPosition marker, not at the finger.
		HitEffectBuffList [lastHitParticalIndex].transform.localPosition = ShootInputManager.getPosInCanvas_world (HitEffectPosition[Random.Range(0,HitEffectPosition.Length)].transform.position);
		if (Application.isEditor) {
			// This is the signed angle of the motion from the right axis: a straight-down move of
			// (0, -5) gives 90 × -1 = -90 degrees.
			HitEffectBuffList [lastHitParticalIndex].transform.rotation = Quaternion.Euler(new Vector3(0,0,Vector2.Angle( (Input.mousePosition-prePos), Vector2.right) * ((Input.mousePosition-prePos).y>=0?1:-1)));
		}
		if (Application.isMobilePlatform) {
			HitEffectBuffList [lastHitParticalIndex].transform.rotation = Quaternion.Euler(new Vector3(0,0,Vector2.Angle(t.deltaPosition, Vector2.right)*(t.deltaPosition.y>=0?1:-1)));
		}
		// Each slide hit adds 3 to the combo rather than 1.
		if (GameUI.instance != null) {
			GameUI.instance.ShootUI.comb.showNextComb(3);
			MusicManager.instance.PlayAudioByString(hitSoundName);
		}
	}

}
