/*
 * Refreshes the stamina text every 0.2 seconds from ModelLevelManager while the object is enabled.
 * Once permanent stamina is reported, it shows a fixed label, clears the timer and hides the buy
 * button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_Physical : MonoBehaviour{
	public Text physicalPoint;
	public Text remainTime;
	public Transform button;

	/// <summary>
	/// The coroutine is started by its string name so that the string-based StopCoroutine calls can
	/// halt it.
	/// </summary>
	void OnEnable(){
		StartCoroutine("showPhysicalMessage");
		if(ModelLevelManager.instance.isPermanent()){
			stopUpdatePhysicalMessage();
		}
	}
	
	public void OnClickBuyPhysicalButton(){
		UIManager.instance.ShowPanel("ModelLeveBuyPhysicalPanel", 0);
	}
	
	private void stopUpdatePhysicalMessage(){
		physicalPoint.text = ConstType.PERMANENT_PHYSICAL;
		remainTime.text = "";
		button.gameObject.SetActive(false);
		StopCoroutine("showPhysicalMessage");
	}
		
	IEnumerator showPhysicalMessage(){
		while(true){
			physicalPoint.text = "x"+ModelLevelManager.instance.getPhysicalNumber();
			
			if(ModelLevelManager.instance.getPhysicalNumber()== ModelLevelManager.instance.getMaxPhysicalNumber()){
				// With no timer text assigned, the loop ends for good the first time stamina is
				// full.
				if(remainTime==null)
					break;
				remainTime.text ="";
			}else{
				remainTime.text = ModelLevelManager.instance.getRemainTimeForRecoverPhysicalString();
			}
			
			if(ModelLevelManager.instance.isPermanent())
				stopUpdatePhysicalMessage();
			
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	public void OnDisable(){
		StopCoroutine("showPhysicalMessage");
	}
}
