/*
 * Serializable limits: a money cap and a minimum and maximum time.
 */
using System;

[Serializable]
public class RewardShotItemInfo
{
    public int maxMoney;
    public float minTime;
    public float maxTime;
}
