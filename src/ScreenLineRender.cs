/*
 * Swipe trail shown while cutting. startTrail parents the object to the main camera 3.3 units
 * ahead and enables its TrailRenderer, stopTrail hides it, and destroyThis removes the renderer
 * and the object.
 */
using UnityEngine;

public class ScreenLineRender : MonoBehaviour {
	TrailRenderer liner;
	bool isStart = false;
	Transform mTrans;
	Transform cameraTrans;
	public void startTrail()
	{
		mTrans = transform;
		cameraTrans = Camera.main.transform;
		if(Camera.main)mTrans.parent = cameraTrans;
		mTrans.localPosition = new Vector3(0,0,3.3f);
		liner = gameObject.GetComponent<TrailRenderer>();
		liner.enabled = true;
		isStart = true;
	}
	public void stopTrail()
	{
		liner.enabled = false;
	}
	public void destroyThis()
	{
		isStart = false;
		Destroy(liner);
		liner = null;
		Destroy(gameObject);
	}
	void Update()
	{
		if (isStart)
		{
		}
	}
}
