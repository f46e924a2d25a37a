/*
 * Rotate table item IDs, where each member's value equals its position and None is 0.
 */
using UnityEngine;

public enum RotateTableItemID
{
    None = 0,
    one = 1,
    two = 2,
    three = 3,
    four = 4,
    five = 5,
    six = 6,
    seven = 7,
    eight = 8,
    nine = 9,
    ten = 10,
}
