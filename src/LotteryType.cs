/*
 * Lottery reward kinds. Debris1 to Debris10 take consecutive values 4 through 13, and Coin and
 * Diamond take 20 and 21.
 */
using UnityEngine;

public enum LotteryType
{
    Magnet = 1,
    Shield = 2,
    RideShark = 3,
    Coin = 20,
    Diamond = 21,
    Debris1 = 4,
    Debris2 = 5,
    Debris3 = 6,
    Debris4 = 7,
    Debris5 = 8,
    Debris6 = 9,
    Debris7 = 10,
    Debris8 = 11,
    Debris9 = 12,
    Debris10 = 13,
}
