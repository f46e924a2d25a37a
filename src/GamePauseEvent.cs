/*
 * A UnityEvent subclass whose Invoke passes one bool to each registered listener.
 */
using UnityEngine;
using UnityEngine.Events;

public class GamePauseEvent : UnityEvent<bool>
{

}
