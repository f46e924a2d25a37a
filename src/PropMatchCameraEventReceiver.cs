/*
 * Blacks out the main camera's background for 0.3 seconds, then restores its earlier clear flags.
 */
using System.Collections;
using UnityEngine;

public class PropMatchCameraEventReceiver : MonoBehaviour {
	CameraClearFlags camFlags = CameraClearFlags.SolidColor;
	bool flashing = false;

	public void playScreenFlash(){
		StopCoroutine("doScreenFlash");
		StartCoroutine("doScreenFlash");
	}
	IEnumerator doScreenFlash(){
		// Skipped when restarted mid-flash, so the flash's own solid-color setting isn't saved for
		// restoring.
		if (!flashing) camFlags = Camera.main.clearFlags;
		flashing = true;
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		Camera.main.backgroundColor = Color.black;
		yield return new WaitForSeconds(0.3f);
		Camera.main.clearFlags = camFlags;
		flashing = false;
	}
}
