using UnityEngine;

public class BearEvent : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowEffect()
    {
        
    }

    public void HideEffect()
    {
    }
}
