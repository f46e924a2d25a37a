/*
 * Declares a two-member enum whose values are SET and CALLBACK.
 */
using UnityEngine;

public enum LoadOverResault
{
    SET,
    CALLBACK
}
