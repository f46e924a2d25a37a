/*
 * One-shot trigger: when the object named Player enters, it sets the player's balance-shift flag,
 * broadcasts a BalanceChangeEvent and, when balance is turned off, moves the player to track 0.
 */
using UnityEngine;

public class BalanceChanger : MonoBehaviour {
	public bool isBalance = true;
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
				HowinLog.Log("balanceChangerTrigger:" + isBalance);
				// Cleared before acting so repeated contacts fire once until the component is
				// re-enabled.
				isEnable = false;
				PlayerControl.Instance.isBalanceShift = isBalance;
				GameEventDispatcher.dispatcherEvent(this, new BalanceChangeEvent(isBalance, PlayerControl.Instance));
				if(!isBalance){
					PlayerControl.Instance.MoveToTargetTrack(0, 60);
				}
			}
		}
	}
}
