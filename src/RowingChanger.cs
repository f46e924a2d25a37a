/*
 * One-shot trigger: when the object named Player enters, it sets the player's rowing flag and
 * broadcasts a RowingChangeEvent. It rearms only when the component is re-enabled.
 */
using UnityEngine;

public class RowingChanger : MonoBehaviour {
	public bool isRowing = true;
	bool isEnable = false;
	
	void OnEnable(){
		isEnable = true;
	}
	
	void OnDisable(){
		isEnable = false;
	}
	
	void OnTriggerEnter(Collider col){
		if(!isEnable)return;
		if(col.CompareTag("Player")){
			if(col.gameObject.name == "Player"){
				HowinLog.Log("RowingChangerTrigger:" + isRowing);
				isEnable = false;
				PlayerControl.Instance.isRowing = isRowing;
				GameEventDispatcher.dispatcherEvent(this, new RowingChangeEvent(isRowing, PlayerControl.Instance));
			}
		}
	}
}
