/*
 * A panel that opens and closes itself through UIManager by its fixed name, and keeps the last
 * awakened instance in a static field.
 */
using UnityEngine;

public class PushUIV4 : MonoBehaviour {

	 public const string c_name = "PushUIV4";
	public static PushUIV4 instance;
	public static void Show()
	{
		UIManager.instance.ShowPanel (c_name,0);
	
	}
	public void Awake()
	{
		instance = this;
	}

	void refresh()
	{


	}

	public void onClickClose()
	{
		UIManager.instance.HidePanel (c_name);
		
	}

	public void OnClose()
	{
		onClickClose ();
		
	}
}
