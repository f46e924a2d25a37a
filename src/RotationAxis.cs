/*
 * Selects a rotation axis; x, y and z map to 0, 1 and 2.
 */
using UnityEngine;

public enum RotationAxis
{
    x = 0,
    y = 1,
    z = 2,
}
