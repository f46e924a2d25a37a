/*
 * Drives the melon-cutting encounter. On Start it announces a CUT_MELON special event, and while
 * armed it throws one CuterItem once the player comes within cuterProperty.throwDistance. The
 * thrown item reports back through onMelonDied or onHitPlayer. Both tear down the weapon and
 * trail, reset time scale and set the tutorial's expected gesture to CUT. startDrawLine and
 * stopDrawLine lazily create and toggle a single ScreenLineRender trail.
 */
using UnityEngine;

public class CutMelonControl : MonoBehaviour {

	private Transform playerTrans;
	private Transform mTrans;
	public GameObject CuterPrefab;
	public GameObject linerPrefab;
	public CuterProperty cuterProperty;

	private bool IsCanThrow = false;
	private CuterItem curWeapon;
	private ScreenLineRender liner;
	
	void OnEnable()
	{
		IsCanThrow = true;
	}
	void OnDisable()
	{
		IsCanThrow = false;
	}
	void destroyObjs()
	{
		Time.timeScale = 1;
		// Reuses OnDisable to clear IsCanThrow so no second weapon is thrown after teardown.
		OnDisable();
		if(liner != null) liner.destroyThis();
		if(curWeapon != null) curWeapon.destroyThis();
		if(TutorialManager.instance)TutorialManager.instance.inputGesture = Gesture.CUT;
	}
	public void onMelonDied()
	{
		destroyObjs();
	}
	public void onHitPlayer()
	{
		destroyObjs();
	}
	void Start()
	{
		playerTrans = PlayerControl.Instance.transform;
		mTrans = transform;
		GameEventDispatcher.dispatcherEvent(this, new SpecialGameEvent(SpecialGameType.CUT_MELON, 0));
	}
	void Update()
	{
		if (IsCanThrow)
		{
			if (playerTrans == null) playerTrans = PlayerControl.Instance.transform;
			if (playerTrans != null)
			{
				if (Vector3.Distance(playerTrans.position, mTrans.position) < cuterProperty.throwDistance)
				{
					throwWeapon();
				}
			}
		}
	}
	void throwWeapon()
	{
		// Cleared first so Update throws at most one weapon per enable.
		IsCanThrow = false;
		curWeapon = Instantiate(CuterPrefab, Vector3.zero, Quaternion.identity).GetComponent<CuterItem>();
		curWeapon.transform.parent = mTrans;
		curWeapon.transform.localPosition = Vector3.zero;
		curWeapon.transform.localEulerAngles = Vector3.zero;
		curWeapon.init(this, cuterProperty);
	}
	

	#region [轨迹控制]
	public void startDrawLine()
	{
		HowinLog.Log("startDrawLine");
		if (liner == null && linerPrefab!=null) liner = Instantiate(linerPrefab).GetComponent<ScreenLineRender>();
		if(liner != null)liner.startTrail();
	}
	public void stopDrawLine()
	{
		HowinLog.Log("stopDrawLine");
		if (liner != null) liner.stopTrail();
	}
	#endregion

}
