/*
 * Scales, and optionally moves, one transform to suit the screen's aspect ratio, choosing between
 * an iPad-style preset and a normal-phone preset. Is_OnEnable decides whether the check runs on
 * every activation or once in Start, and Is_IPTV turns both off. Is_Horizontal picks which screen
 * side is divided by which, so the ratio is long side over short side for the chosen orientation.
 */
using UnityEngine;

/// <summary>
/// 界面横竖屏修改
/// </summary>
public class IosImageSizeSet : MonoBehaviour {

    public bool Is_SetPos = true; 
    public bool Is_OnEnable = true;
    public bool Is_Horizontal = false;
    public bool Is_IPTV = false;
    public Transform rectImage;
    public Vector3 m_IPadScale;   //ipad appscale
    public Vector3 m_IPadPos;   //ipad pos
    public Vector3 m_NormalScale;  //普通手机
    public Vector3 m_NormalPos;  //普通手机
    // Use this for initialization
	void Start () {
        // Start applies the preset only when OnEnable is not doing it, so the first activation
        // never applies it twice.
        if (Is_IPTV) return;
        if (!Is_OnEnable)
        {
            if (Is_Horizontal)
            {
                SetSizeHorizontal();
            }
            else
            {
                SetSizeVertical();
            }


        }
    }
    private void OnEnable()
    {
        if (Is_IPTV) return;
        if (Is_OnEnable)
        {
            if (Is_Horizontal)
            {
                SetSizeHorizontal();
            }
            else
            {
                SetSizeVertical();
            }
        }

    }

    /// <summary>
    /// 横屏改动
    /// </summary>
    void SetSizeHorizontal()
    {
        // Width over height; for example, 2048x1536 gives 1.333.
        float AimScale = Screen.width / (float)Screen.height;
        // The band from 1.3 up to 1.7 catches 4:3 (1.333) and also 3:2 (1.5), while 16:9 gives
        // 1.778 and falls to the normal preset.
        if (AimScale >= 1.3f && AimScale < 1.7f)
        {//4:3
            rectImage.transform.localScale = m_IPadScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_IPadPos;
            }
        }
        else
        {//9:16
            rectImage.transform.localScale = m_NormalScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_NormalPos;
            }
        }
    }
    /// <summary>
    /// 竖屏改动
    /// </summary>
    void SetSizeVertical()
    {
        // Height over width for portrait; for example, 1080x1920 gives 1.778 and uses the normal
        // preset.
        float AimScale = Screen.height / (float)Screen.width;
        if (AimScale >= 1.3f && AimScale < 1.7f)
        {//4:3
            rectImage.transform.localScale = m_IPadScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_IPadPos;
            }
        }
        else
        {//9:16
            rectImage.transform.localScale = m_NormalScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_NormalPos;
            }
        }
    }
}
