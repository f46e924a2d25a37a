/*
 * Two-state choice with explicit values: Buy is 0 and Sell is 1.
 */
using UnityEngine;

//购买鱼或者出售鱼
public enum TypeFishBuySell 
{
    Buy = 0,
    Sell = 1,

}
