/*
 * Serializable settings for playing a named animation and for placing a trigger target.
 */
using UnityEngine;
[System.Serializable]
public class ObstacleAnimClip
{
    public string name;

    /// <summary>
    /// Defaults give normal playback speed and Unity's default wrapping.
    /// </summary>
    public float speed = 1.0f;

    public WrapMode wrapMode = WrapMode.Default;

}

[System.Serializable]
public class TriggerTargetInfo
{
    public Vector3 localPosition;

    public Quaternion localRotation;

    public Vector3 localScale;

    public Vector3 center;

    public Vector3 size;
}
