using UnityEngine;

public class FlyerProp : MonoBehaviour {
    /// <summary>
    /// Only holds the anchor reference; this class has no behaviour of its own.
    /// </summary>
    public Transform flyerBonePos;

    void Start () {
	}
	
	//Called according to the frame frequency
	void Update () {
	}
}
