/*
 * Only OnClose acts: it hides RideChoosePanel and sends cameraBackFromRider to the active object
 * named Start.
 */
using UnityEngine;

public class RideChooseUI : MonoBehaviour
{
	public const string Name = "RideChoosePanel";

	public GameObject buyBtn;

	public int rideID;

	void OnEnable()
	{

	}

	public void OnClose()
	{
		UIManager.instance.HidePanel (Name, false);

		GameObject.Find ("Start").SendMessage ("cameraBackFromRider");
	}

	public void PreBtnClick()
	{
	}
	
	public void NextBtnClick()
	{
	}
	
	public void OnBuyClick()
	{
	}

	public void CallRideClick()
	{
	}

	void Rfresh ()
	{
	}
}
