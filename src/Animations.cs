using UnityEngine;

/// <summary>
/// 表情动画的编号：1 用第一套口型，2 用第零套
/// </summary>
public class Animations : MonoBehaviour
{
    public int AnimID = 0;
}
