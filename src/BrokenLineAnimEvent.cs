/*
 * Serializable data tying a broken-line type to animation playback and movement speed.
 */
using UnityEngine;

[System.Serializable]
public class BrokenLineAnimEvent
{
    public BrokenLineType type;

    public string animName;

    public float animSpeed;

    public bool loop;

    public float moveSpeed;

    public bool isExpend = false;
}
