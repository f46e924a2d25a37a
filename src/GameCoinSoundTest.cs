using UnityEngine;

/// <summary>
/// Start and Update do nothing yet.
/// </summary>
public class GameCoinSoundTest : MonoBehaviour 
{
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
