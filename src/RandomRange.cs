/*
 * Declares an empty class RandomRange with no fields or methods.
 */
using UnityEngine;

public class RandomRange
{
}
