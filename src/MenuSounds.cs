using UnityEngine;

public class MenuSounds : MonoBehaviour {

    /// <summary>
    /// Clips are assigned in the Inspector and not used yet.
    /// </summary>
    public AudioClip[] roles;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
