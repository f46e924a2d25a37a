/*
 * Reward kinds with fixed values: Coin is 0 and Score is 1.
 */
using UnityEngine;

public enum RewardType
{
    Coin = 0,
    Score = 1,
}
