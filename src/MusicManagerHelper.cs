using UnityEngine;

/// <summary>
/// 给 PlayMaker 动作用的播放方法
/// </summary>
public static class MusicManagerHelper
{
    /// <summary>
    /// 在 audio 上播放 MusicManager 的声音 key（index 大于0时为 key_index）。声音关闭时不播放
    /// </summary>
    public static void PlayOneShotExtenction(AudioSource audio, string key, int index)
    {
        if (audio == null || !MusicManager.instance.IsMusicOn) return;
        AudioClip clip = MusicManager.instance.GetClip(index > 0 ? key + "_" + index : key);
        if (clip == null) return;
        audio.clip = clip;
        audio.Play();
    }
}
