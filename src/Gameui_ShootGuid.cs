/*
 * Shows a shooting guide once guiding is switched on, either by AutoGuid in Start or by a
 * TryStartGuid call. When Is_PauseGame is set, Update waits m_DelayTime seconds, then plays the
 * guide sound and shows GuidArea once. It then lowers Time.timeScale by m_PauseSpeed each frame
 * until the scale is snapped to zero. After that, a mouse click in the editor or a new touch on
 * mobile restores scale 1 and hides the area through StopGuid. On IPTV builds a realtime
 * two-second coroutine also closes it.
 */
using UnityEngine;
using System.Collections;

public class Gameui_ShootGuid : MonoBehaviour
{
    public static Gameui_ShootGuid instance;

    public GameObject GuidArea;

    public string playerpreferKey;

    public GameObject objMask;

    /// <summary>
    /// Stored in PlayerPrefs under playerpreferKey as 1 or 0; a missing key reads as false.
    /// </summary>
    private bool isGuied
    {
        get
        {
            return (PlayerPrefs.GetInt(playerpreferKey, 0) == 1);
        }
        set
        {
            PlayerPrefs.SetInt(playerpreferKey, value ? 1 : 0);
        }
    }
    private float _curOutTime = 0.0f;
    public bool AutoGuid = true;

    void Start()
    {
        instance = this;
        if (AutoGuid)
        {
            TryStartGuid();
        }
    }
    public bool isGuiding = false;
    public bool Is_PauseGame = false;//是否暂停游戏（首次进游戏指引）
    public float m_DelayTime = 5f;
    public float m_PauseSpeed = 0.01f;
    private float i_DelayTime = 0f;
    /// <summary>
    /// Set only when the time scale is forced to zero, and it gates click and touch dismissal.
    /// </summary>
    private bool Is_CanStopGuide = false;
    /// <summary>
    /// Cleared after the first show, so the sound and the area appear only once per guide.
    /// </summary>
    private bool Is_ShowGuide = true;
    public void TryStartGuid()
    {
        isGuiding = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (isGuiding && Is_PauseGame)
        {
            UpdateStartPause();
        }
    }

    /// <summary>
    /// Only hides the area; callers restore Time.timeScale themselves.
    /// </summary>
    public void StopGuid()
    {
        isGuiding = false;
        GuidArea.SetActive(false);
    }
    void showGuidArea()
    {
        GuidArea.SetActive(true);
    }
    private void UpdateStartPause()
    {
        //首次进入游戏开始指引
        if (isGuiding && Is_PauseGame)
        {
            // Time.timeScale is still untouched here, because the early return skips the slowdown,
            // so a delay of 5 means about five real seconds.
            if (i_DelayTime < m_DelayTime)
            {
                i_DelayTime += Time.deltaTime;
                return;
            }
            else
            {
                if (Is_ShowGuide)
                {
                    //开启指引音效
                    MusicManager.PlayOneShotUI(MusicManager.instance.m_GuideShootMusic);
                    showGuidArea();
                    Is_ShowGuide = false;
                }
            }
        }

        if (isGuiding && Is_PauseGame)
        {
            // Starting from 1 with a step of 0.01, this takes roughly 100 frames before the scale
            // falls below the step.
            if (Time.timeScale >= m_PauseSpeed)
            {
                Time.timeScale -= m_PauseSpeed;
            }
            else
            {
                // The check makes the zero assignment and the flag change happen once.
                if (Time.timeScale != 0)
                {
                    Time.timeScale = 0;
                    Is_CanStopGuide = true;
                }
            }


            if (Application.isEditor)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (Is_CanStopGuide)
                    {
                        // Scale is restored before hiding, so the game resumes on the same frame.
                        Time.timeScale = 1f;
                        StopGuid();
                    }
                }
            }
            if (Application.isMobilePlatform)
            {
                // Runs on every frame while guiding, so each frame starts another two-second
                // coroutine; the wait uses unscaled time.
                if (DataController.is_IPTV)
                {
                    //IPTV-国际版-集成sdk-长按时间被暂停-修改方案-2s后关闭指引并继续计时
                    StartCoroutine(StopGuidSec());
                }
                // Only touches that begin this frame count, so a finger already held down does not
                // dismiss the guide.
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (Is_CanStopGuide)
                        {
                            Time.timeScale = 1f;
                            StopGuid();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// IPTV-国际版-集成sdk-长按时间被暂停-修改方案-2s后关闭指引并继续计时
    /// </summary>
    /// <returns></returns>
    public IEnumerator StopGuidSec()
    {
        // A realtime wait is needed because the time scale is heading to zero, and a scaled wait
        // would stall.
        yield return new WaitForSecondsRealtime(2f);
        StopGuid();
        Time.timeScale = 1f;
    }
}
