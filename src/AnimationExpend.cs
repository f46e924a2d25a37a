using UnityEngine;

/// <summary>
/// Animation 组件的扩展：按名字播放（可循环、可淡入）、取长度、取当前片段名
/// </summary>
public static class AnimationExpend
{
    public static void PlayAnimation(Animation ani, string clipName, bool loop)
    {
        PlayAnimation(ani, clipName, loop, true);
    }

    /// <summary>
    /// fade 为真时淡入到该片段，否则从头直接播放
    /// </summary>
    public static void PlayAnimation(Animation ani, string clipName, bool loop, bool fade)
    {
        AnimationState state = ani[clipName];
        if (state == null)
            return;
        state.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
        if (fade)
        {
            ani.CrossFade(clipName);
        }
        else
        {
            state.time = 0;
            ani.Play(clipName);
        }
    }

    /// <summary>
    /// 组件或片段不存在时什么也不做；正在播放同一循环片段时不重播
    /// </summary>
    public static void SafePlayAnim(Animation ani, string clipName, bool loop)
    {
        if (ani == null || string.IsNullOrEmpty(clipName) || ani.GetClip(clipName) == null)
            return;
        if (loop && ani.IsPlaying(clipName))
            return;
        PlayAnimation(ani, clipName, loop, false);
    }

    public static float GetLength(Animation ani, string clipName)
    {
        if (ani == null)
            return 0f;
        AnimationState state = ani[clipName];
        return state == null ? 0f : state.length;
    }

    public static string GetCurrentClipName(Animation ani)
    {
        if (ani == null)
            return null;
        foreach (AnimationState state in ani)
        {
            if (ani.IsPlaying(state.name))
                return state.name;
        }
        return ani.clip != null ? ani.clip.name : null;
    }
}
