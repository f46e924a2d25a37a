/*
 * Activates IPTVDemoScene on Awake when DataController exists and is_IPTV is set; otherwise
 * activates DemoScene.
 */
using UnityEngine;

public class MenuSceneManager : MonoBehaviour {
	public GameObject DemoScene;
	public GameObject IPTVDemoScene;


	// Use this for initialization
	private void Awake () {
		LoadDemoScene ();
	}
	
	private void LoadDemoScene()
	{
		GameObject go = new GameObject ();
		if (DataController.instance != null) {
			if (DataController.is_IPTV) {
				IPTVDemoScene.SetActive (true);
				return;
			}
		}
		DemoScene.SetActive (true);
	}

}
