/*
 * Turns this object every frame so its forward axis faces the main camera, when one exists.
 */
using UnityEngine;

public class LookMainCamera : MonoBehaviour {

	void Update () {
        if (Camera.main != null)
            transform.LookAt(Camera.main.transform);
	}
}
