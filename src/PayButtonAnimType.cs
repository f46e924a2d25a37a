/*
 * Pay button animation styles, with explicit values 0 to 2.
 */
using UnityEngine;

public enum PayButtonAnimType
{
    None = 0,//没有动画
    Shake = 1,
    Breath = 2,
}
