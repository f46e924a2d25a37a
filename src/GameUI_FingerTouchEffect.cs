/*
 * While active, plays a pooled particle where the mouse button is pressed and bumps the combo
 * counter by 3. The press is converted from screen to viewport to world through UICamera, then
 * into this object's local space. Because of that, each particle is parented here and placed by
 * local position.
 */
using UnityEngine;

public class GameUI_FingerTouchEffect : MonoBehaviour {
	[SerializeField]
	private bool _isActive = false;
	/// <summary>
	/// 激活标记_激活状态时，屏幕点击时会显示击中特效
	/// </summary>
	public bool isActive{
		get{
			return _isActive;
		}
		set{
			_isActive = value;
		}
	}

	[DortanorInspectorLabel("滑屏击中特效预制体缓存个数")]
	public int HitEffectBuffCount = 5;
	[DortanorInspectorLabel("滑屏击中特效预制体")]
	public GameObject HitEffectPrefab;
	[HideInInspector]
	public ParticleSystem[] HitEffectBuffList;
	
	public Gameui_ShootGuid guid;

	public Camera UICamera;

	Vector3 touchPoint;
	Vector2 viewPoint;
	int lastHitParticalIndex = 0;
	Vector3 prePos;
	public string hitSoundName;
	// Use this for initialization
	public void Start () {
		createList ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!isActive)
			return;
		if (Input.GetMouseButtonDown (0)) {
			viewPoint = new Vector2 (Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
			touchPoint = UICamera.ViewportToWorldPoint (viewPoint);
			touchPoint = transform.InverseTransformPoint(touchPoint);
			// Zeroing z keeps the particle on this object's plane, whatever depth the camera
			// conversion returned.
			touchPoint.z = 0;
			HitEffect ();
		}
	}

	//将Instantiate转换为预先制作的List
	void createList(){
		// An already serialized particle list is reused as it is.
		if (HitEffectBuffList == null || HitEffectBuffList.Length == 0) {
			HitEffectBuffList = new ParticleSystem[HitEffectBuffCount];
			for (int i = 0; i < HitEffectBuffCount; i++) {
				HitEffectBuffList [i] = Object.Instantiate (HitEffectPrefab).GetComponent<ParticleSystem>();
				HitEffectBuffList [i].transform.parent = this.transform;
			}
		}
	}

	//屏幕击中粒子方法
	void HitEffect(){
		// This uses the same ring as the slide effect: with 5 buffers, hits use indices 1, 2, 3,
		// 4, 0.
		lastHitParticalIndex++;
		lastHitParticalIndex = HitEffectBuffCount == lastHitParticalIndex ? 0 : lastHitParticalIndex;
		HitEffectBuffList [lastHitParticalIndex].Play (true);

		HitEffectBuffList [lastHitParticalIndex].transform.localPosition = touchPoint;
		if (GameUI.instance != null) {
			GameUI.instance.ShootUI.comb.showNextComb(3);
			MusicManager.instance.PlayAudioByString(hitSoundName);
		}
	}
}
