/*
 * Moves its object along its own forward axis at a given speed per second; the remaining fields
 * and the Init and UpdateScenePoint methods hold no logic.
 */
using UnityEngine;

public class MoveAlongRoad : MonoBehaviour {
    Transform[] GuidePoints;

    Transform Self;
    RowingBoatControl rowingBoatControl;
    Vector3 TargetPos;
    Vector3 normalDirection;

    Quaternion RotTemp;
    Vector3 preNormal;

    public bool Active = false;
    int ScenePointID;

    float MinSqrDis = 2f;
    float dis;

	// Use this for initialization
	void Start () {
        Self = transform;
	}
	
    public void Init()
    {
       
    }

    public void Move(float speed)
    {
        normalDirection = Self.forward;
        // Translate works in local space by default, so the world forward is converted to local
        // first.
        Self.Translate(Self.InverseTransformDirection(normalDirection.normalized) * Time.deltaTime * speed);
    }

    private void UpdateScenePoint(Vector3 normalDirection)
    {
    }
}
