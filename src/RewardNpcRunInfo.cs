/*
 * Serializable bounds: two player ranks, a maximum distance and a speed range.
 */
using System;

[Serializable]
public class RewardNpcRunInfo
{
    public int frontPlayerRank;
    public int behindPlayerRank;
    public float maxDistance;
    public float minSpeed;
    public float maxSpeed;
}
