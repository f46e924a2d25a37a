/*
 * Hides this power-up once an object tagged Player enters its trigger.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	 void OnTriggerEnter(Collider other) {	
        if (other.tag == "Player") {
            gameObject.SetActive(false);
        }
		
	}
}
