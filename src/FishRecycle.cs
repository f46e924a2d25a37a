/*
 * Returns the fish to the spawn pool when it leaves view, but only if it first stayed visible for
 * delay seconds.
 */
using UnityEngine;

public class FishRecycle : MonoBehaviour {

	public float 	delay = 1f;
	private bool	visible;
    public GameObject fish;


	void OnBecameVisible()
	{
		if( visible == false )
		{
			// Restarts the timer so repeated visibility events schedule only one Appear.
			CancelInvoke( "Appear" );
			
			Invoke( "Appear", delay );
		}
	}
	
	void OnBecameInvisible()
	{
		if( visible == true )
		{
			visible = false;

            if (fish != null && fish.activeSelf)
            {
                SpawnManager.Instance.PutbackSpawnObject(fish);
            }
		}
	}
	
	void OnEnable()
	{
		visible = false;
	}
	
	void OnDisable()
	{
		CancelInvoke( "Appear" );
	}
	
	void Appear()
	{
		visible = true;
	}
}
