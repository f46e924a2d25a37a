/*
 * Concrete non-generic UnityEvent type whose listeners receive one bool argument.
 */
using UnityEngine.Events;

public class UISliderHandler : UnityEvent<bool>
{
}
