using UnityEngine;

/// <summary>
/// 脸部动画的播放编号：为 1 时会周期性眨眼
/// </summary>
public class HumanFaceAnim : MonoBehaviour
{
    public int PlayID = 1;
}
