/*
 * Three trial categories with explicit values 0, 1 and 2.
 */
using UnityEngine;

public enum OnTrialType
{
    宠物 = 0,
    坐骑 = 1,
    飞行器 = 2,
}
