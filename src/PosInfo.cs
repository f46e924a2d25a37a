using UnityEngine;
using System;

/// <summary>
/// Inspector placement data: a size plus position and rotation vectors.
/// </summary>
[Serializable]
public class PosInfo
{
    public float size;
    public Vector3 pos;
    public Vector3 rotate;
}
