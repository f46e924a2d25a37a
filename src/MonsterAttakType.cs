/*
 * Lists two monster attack kinds: ranged first, then melee.
 */
using UnityEngine;

public enum MonsterAttakType
{
    远程,
    近战
}
