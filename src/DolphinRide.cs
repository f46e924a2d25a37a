/*
 * On any trigger entry, requests the dolphin-ride prop and hides this object.
 */
using UnityEngine;

public class DolphinRide : MonoBehaviour {
    private void OnTriggerEnter(Collider other) {
        PowerupManager.instance.GetRideDolphinProp();
        this.gameObject.SetActive(false);
    }
}
