/// <summary>
/// 跑酷部分到主工程的调用
/// </summary>
public static class DLLMgr
{
    /// <summary>
    /// 播放 MusicManager 的音效，名字为空时不播放
    /// </summary>
    public static void PlaySound(string soundName)
    {
        if (string.IsNullOrEmpty(soundName)) return;
        MusicManager.instance.PlayAudioByString(soundName);
    }
}
