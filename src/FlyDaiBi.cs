/*
 * When FlyAniEnd runs, hides the daibi_sprite child, waits for the flashlight particle system's
 * duration, then destroys the whole object.
 */
using UnityEngine;
using System.Collections;

public class FlyDaiBi : MonoBehaviour {

	private void FlyAniEnd()
	{
		StartCoroutine(DoFlyAniEnd());
	}
	private IEnumerator DoFlyAniEnd()
	{
		this.gameObject.transform.FindChild("daibi_sprite").gameObject.SetActive(false);
		yield return new WaitForSeconds(this.gameObject.transform.FindChild("flashlight").GetComponent<ParticleSystem>().duration);
		Destroy(this.gameObject);
	}
}
