/*
 * Serializable inspector entry holding an animation, two timer values and a group flag.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnimaItem
{
    public LTAnimation anima;
    public float timerToShow;
    public float timerToEnd;
    public bool useGroupStatus;
}
