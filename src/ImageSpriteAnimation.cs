/*
 * Steps the Image on this object through the sprites found for imagePrefix at m_fps frames per
 * second. Awake loads the list and turns playback on only when the list is not empty. Update then
 * advances at most one sprite per call and, without m_loop, stops after wrapping back to the first
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片时钟动画  两帧
/// </summary>
public class ImageSpriteAnimation : MonoBehaviour
{
    /// <summary>
    /// 图片前缀
    /// </summary>
    public string imagePrefix = "finger";

    /// <summary>
    /// 播放的Image对象
    /// </summary>
    private Image m_image;

    /// <summary>
    /// 播放速率 默认一秒钟5帧
    /// </summary>
    public int m_fps = 5;
    /// <summary>
    /// 是否循环播放
    /// </summary>
    public bool m_loop = true;

    /// <summary>
    /// 图片集合
    /// </summary>
    private List<Sprite> m_spriteList = new List<Sprite>();

    /// <summary>
    /// 正在播放
    /// </summary>
    private bool m_play = false;

    /// <summary>
    /// 当前帧索引
    /// </summary>
    private int m_curIndex = 0;

    /// <summary>
    /// 时间增量 用来控制帧切换 
    /// </summary>
    private float m_delta = 0f;

    private void Awake()
    {
        m_image = GetComponent<Image>();
        m_spriteList = ImageUtil.GetSpriteWithPrefix(imagePrefix);

        if (m_spriteList.Count > 0)
        {
            m_play = true;
        }
    }

    private void Update()
    {
        if (m_play && m_fps > 0)
        {
            m_delta += Time.deltaTime;
            float _deltaFrameTime = 1f / m_fps;
            if (_deltaFrameTime < m_delta)
            {
                // Subtracting one frame time instead of clearing keeps the remainder. At 5 fps,
                // 0.25 s accumulated shows the next sprite and carries 0.05 s.
                m_delta = _deltaFrameTime > 0 ? m_delta - _deltaFrameTime : 0;
                if (++m_curIndex >= m_spriteList.Count)
                {
                    // Awake assigns no sprite, so the first advance shows index 1, and index 0
                    // appears only after this wrap. With m_loop off, playback stops right after
                    // that.
                    m_curIndex = 0;
                    m_play = m_loop;
                }
                m_image.sprite = m_spriteList[m_curIndex];
            }
        }
    }
}
