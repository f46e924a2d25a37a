/*
 * Drives an animated win-camera rig. PauseAnimation hands the child camera to CameraFollow, hides
 * the main camera and freezes the default clip on its first frame; PlayAnimation plays the clip.
 * LateUpdate can aim the camera at a target chosen in Start: the follow target, or a child named
 * target. ShowStory and StoryCallBack pause and resume both the clip and the player's run.
 */
using UnityEngine;
using DG.Tweening;

public class WinCamera : MonoBehaviour
{
    [UniName("使用注视点", false)]
    public bool useTarget = false;
    [UniName("跟随主角", false)]
    public bool isFollowPlayer = true;

    private Animation ani;
    private Camera cam;   
    private Transform target;

    void Start()
    {
        ani = GetComponent<Animation>();
        cam = GetComponentInChildren<Camera>();
        if (isFollowPlayer)
            target = CameraFollow.Instance.target;
        else
            target = transform.Find("target");
    }

    void LateUpdate()
    {
        // Runs in LateUpdate, after the animation has moved the rig, so the aim is not
        // overwritten.
        if (useTarget)
            cam.transform.LookAt(target);
    }

    public void PauseAnimation()
    {
        // Components are fetched again in case this runs before Start.
        ani = GetComponent<Animation>();
        cam = GetComponentInChildren<Camera>();
        CameraFollow.Instance.SetCameraParam(cam);

        Camera.main.gameObject.SetActive(false);
        // Rewinds to time 0, plays, samples to apply that pose at once, then stops, leaving the
        // rig at the clip's first frame.
        ani[ani.clip.name].time = 0f;
        ani.Play(ani.clip.name);
        ani.Sample();
        ani.Stop();
    }

    private void ShowStory()
    {
        if (GameControl.instance.isRunFromGame)
        {
            // Only when running from the game: speed 0 freezes the clip in place and the player
            // stops. StoryCallBack restores speed 1 and the run.
            ani[ani.clip.name].speed = 0;
            PlayerControl.Instance.StopRun();
        }
    }

    private void StoryCallBack()
    {
        ani[ani.clip.name].speed = 1;
        PlayerControl.Instance.RestRun();
    }

    public void PlayAnimation()
    {
        ani.Play(ani.clip.name);
    }

    public void PlayHappy()
    {
        // Marks the level as finished on the level manager.
        LevelModelManager.Instance.isLevelFinish = true;
    }

    /// <summary>
    /// 动画事件
    /// </summary>
    private void Account()
    {
    }
}
