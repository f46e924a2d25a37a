/*
 * Bobs an object up and down along an animation curve, and Init must run before Update so the
 * transform and its starting local position are recorded. Also holds a serializable block of
 * movement settings and a component that turns on gravity and pushes its body on trigger contact.
 */
using UnityEngine;
[System.Serializable]
public class WaveObstacleAttribute
{
    public AnimationCurve WaterClip = null;
    public float swing=0.5f;
    private Vector3 TempPos;
    private Transform Self;
    Keyframe[] ks;
    public void Init(Transform tr)
    {
        Self = tr;
        TempPos = Self.localPosition;
    }
    public void Update()
    { 
        // Adding world x plus z to the time puts objects at different spots out of phase; y is the
        // curve value plus the starting height.
        Self.localPosition = new Vector3(Self.localPosition.x, WaterClip.Evaluate(Time.time+ (Self.position.z + Self.position.x)) + TempPos.y, Self.localPosition.z);
     }

    [ContextMenu("GetCurve")]
    public void GetCurve()
    {
        ks = new Keyframe[5];
        for (int i = 0; i < ks.Length; i++)
            ks[i] = new Keyframe(i*0.25f ,Mathf.Sin(Mathf.PI / 2 * i)*0.5f);
        WaterClip=new AnimationCurve(ks);
        WaterClip.preWrapMode=WrapMode.PingPong;
        WaterClip.postWrapMode=WrapMode.PingPong;
        // The keys sit at times 0, 0.25, 0.5, 0.75 and 1 with values 0, 0.5, about 0, -0.5 and
        // about 0; removing index 2 drops the middle key.
        WaterClip.RemoveKey(2);
    }
}


[System.Serializable]
public class BuildComponentInfo
{
    public int moveType;
    public int rotateType;
    public Vector3 target;
    public float speed;
    public float acceration;
    public float activeDis;
    public ObstacleAnimClip animClip;
 
}

public class CanbeKick : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Rigidbody cRigidbody = gameObject.GetComponent<Rigidbody>();
        cRigidbody.useGravity = true;
        cRigidbody.AddForce(transform.forward + transform.up);
    }
}
