/*
 * On Start, moves this object to the world position OffsetVec, replacing its placement rather than
 * adding to it.
 */
using UnityEngine;

public class Offset : MonoBehaviour {
    public Vector3 OffsetVec;

    public void Start()
    {
        this.transform.position = OffsetVec;
    }
}
