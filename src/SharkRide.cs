/*
 * Any collider entering the trigger requests the shark-ride prop, then deactivates this object.
 */
using UnityEngine;

public class SharkRide : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		PowerupManager.instance.GetRideSharkProp();
		this.gameObject.SetActive(false);
	}
}
