/*
 * A UnityEvent subclass whose Invoke passes one int to each registered listener.
 */
using UnityEngine;
using UnityEngine.Events;

public class BossShowEvent : UnityEvent<int>
{

}
