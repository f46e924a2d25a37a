/*
 * When no UIManager instance exists at Start, moves a debug aim marker to the player's canvas shot
 * point each frame and toggles it through the bullet factory's can-fire event; otherwise destroys
 * its own object.
 */
using UnityEngine;

public class Debug_RowingLevelFocus : MonoBehaviour {
	public RectTransform ShootFocus;
	public ShootInputManager playerShootInputManager;
	bool isFromLoading = false;
	void Start(){
		isFromLoading = UIManager.instance != null;
		if (!isFromLoading)
			playerShootInputManager.ControledPlayerBulletFactory.LTCanFireStateChangeEvt.AddListener (ShootStateChange);
		else {
			Destroy (this.gameObject);
		}
	}

	private void ShootStateChange(bool isShowShootUI){
		if (!isFromLoading)
			ShootFocus.gameObject.SetActive (isShowShootUI);
	}

	void Update(){
		if (!isFromLoading)
			ShootFocus.anchoredPosition3D = playerShootInputManager.ShootPointOnCanvas;
	}
}
