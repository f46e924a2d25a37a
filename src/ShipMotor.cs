/*
 * Spins this object 500 degrees per second about a local axis that Mode picks.
 */
using UnityEngine;
 
public class ShipMotor : MonoBehaviour 
{
	Transform Self;
 
    void Start()
    {
		Self=transform;
    }
 
    /// <summary>
    /// Any value other than 1 or 2 leaves the object still.
    /// </summary>
    public int Mode=2;
    void Update()
    {
		if (Mode==1)
			Self.Rotate(-Vector3.forward* Time.deltaTime * 500);
		if (Mode==2)
			Self.Rotate(Vector3.up* Time.deltaTime * 500);
    }
}
