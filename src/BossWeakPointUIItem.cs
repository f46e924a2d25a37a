/*
 * Keeps a marker on a boss weak point and gives it combo credit when hit. Awake spawns the marker
 * from the prefab when none is set and parents it here. Only when a marker exists does it
 * subscribe to the hit event of a BulletReceiver, taken from this object if none is assigned. Each
 * hit advances the shooting UI combo by one, and Update keeps the marker facing the camera.
 */
using UnityEngine;
using UnityEngine.Events;

public class BossWeakPointUIItem : MonoBehaviour
{
    public GameObject WeakpointPrefab;
    public float ZOffset;
    public GameObject weakpoint;
    public BulletReceiver receiver;

	public void Awake()
	{	
		if(weakpoint == null && WeakpointPrefab != null)
		{
			weakpoint = GameObject.Instantiate(WeakpointPrefab);
			weakpoint.transform.parent = this.transform;
		}
		if(weakpoint != null)
		{
			weakpoint.transform.localScale = Vector3.one;
			if(receiver == null)
			{
				receiver = this.GetComponent<BulletReceiver>();
			}
			if(receiver != null)
			{
				receiver.hitEvent.AddListener(OnHitEvent);
			}
		}
	}
	public void OnDestroy()
	{ 
		if(receiver != null)
		{
			receiver.hitEvent.RemoveListener(OnHitEvent);
		}
	}

	private void OnHitEvent(BulletInfo arg0)
	{
		if(GameUI.instance != null)
		{
			GameUI.instance.ShootUI.comb.showNextComb(1); // 击中弱点
		}
	}

    void Update()
    {
        if (weakpoint != null)
        {
            Vector3 dir = (this.transform.position - Camera.main.transform.position).normalized;
            // The offset runs along the camera-to-object line, so a positive ZOffset pushes the
            // marker away from the camera and a negative one pulls it nearer.
            weakpoint.transform.position = this.transform.position + dir * ZOffset;
            weakpoint.transform.rotation = Camera.main.transform.rotation;
        }
    }
}
