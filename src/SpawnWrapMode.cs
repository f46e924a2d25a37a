/*
 * Chooses whether spawning runs once or repeats: ONCE is 0, LOOP is 1.
 */
using UnityEngine;

public enum SpawnWrapMode
{
    ONCE,
    LOOP
}
