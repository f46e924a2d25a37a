/*
 * Each frame adds a sine of elapsed time, scaled by positionScale, to the object's local y, so the
 * offsets add up from its current height.
 */
using UnityEngine;



public class PetWavePosition : MonoBehaviour {

	private Transform self;

	public float timeScale = 1f;
	public float positionScale =1f;

	void Start() {
		self = transform;
	}
	void Update() {
		self.localPosition = new Vector3(self.localPosition.x, self.localPosition.y + Mathf.Sin(Time.time/timeScale) * positionScale, self.localPosition.z);

	}

}
