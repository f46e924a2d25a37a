/*
 * Halts the player by zeroing its current speed.
 */
using UnityEngine;

// 结束相机
public class CameraOnLevelFinish : MonoBehaviour {

    public void StopPlayer()
    {
        PlayerControl.Instance.currentSpeed = 0f;
    }

}
