/*
 * Bobs the object on a curve around its starting height; when any collider enters its trigger it
 * spawns an explosion one unit up and destroys itself.
 */
using UnityEngine;

public class BossBomb : MonoBehaviour 
{
    Transform Self;

    public AnimationCurve WaterClip;
    bool HasHit;
    int l;
    Vector3 TempPos;

    public GameObject explosion;
    Keyframe[] ks;

	void Start () 
	{
        Self = transform;
        TempPos = Self.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Adding x and z to time shifts the phase, so bombs at different spots bob out of step.
        Self.localPosition = new Vector3(
            Self.localPosition.x,
            WaterClip.Evaluate(Time.time + (Self.position.z + Self.position.x)) * 0.3f + TempPos.y,
            Self.localPosition.z
            );

	}


    [ContextMenu("GetCurve")]
    void GetCurve()
    {
        ks = new Keyframe[5];
        for (int i = 0; i < ks.Length; i++)
            ks[i] = new Keyframe(i * 0.25f, Mathf.Sin(Mathf.PI / 2 * i) * 0.5f);

        WaterClip = new AnimationCurve(ks);
        WaterClip.preWrapMode = WrapMode.PingPong;
        WaterClip.postWrapMode = WrapMode.PingPong;
        // Drops the key at time 0.5, leaving keys at 0, 0.25, 0.75 and 1.
        WaterClip.RemoveKey(2);
    }


    void OnTriggerEnter(Collider Player)
    {
        Instantiate(explosion, Self.position + Vector3.up * 1f, Quaternion.identity);
        Destroy(gameObject);
    }


}
