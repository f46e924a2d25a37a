/*
 * Lets a player-tagged collider fire the parent ObstacleComponent's ActiveTriggerResult once, then
 * disables this collider until the object is re-enabled.
 */
using UnityEngine;

public class ActiveTrigger : MonoBehaviour {
	private void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
			// The collider is switched off before the parent is notified, so lingering contacts
			// cannot fire the result again.
			GetComponent<Collider>().enabled = false;
			transform.parent.GetComponent<ObstacleComponent>().ActiveTriggerResult();
		}
	}

    private void OnEnable()
    {
        // Re-arms the trigger each time the object is enabled again.
        GetComponent<Collider>().enabled = true;
	}
}
