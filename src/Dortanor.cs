/*
 * Plays sounds through a fixed pool of Unity AudioSources grouped by category. A group creates one
 * channel per child GameObject, finds a free or lower-priority channel for each request, and
 * passes pause, resume, stop, fade and volume changes on to its channels. Each channel runs a
 * small state machine: it plays an optional intro track, then switches to a loop track or releases
 * itself when the intro ends, and it drives fades. A channel advances only when its group's Update
 * runs. Outside of fades, the AudioSource volume is the channel volume times the prop's volume
 * percent divided by 100.
 */
using System;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// 声音用通道类
/// </summary>
public class DortanorSoundChannel
{
    /// <summary>
    /// Channel state. Update acts only in Playing, FadingOut and FadingIn, so Idle and Paused
    /// channels do not advance.
    /// </summary>
    enum SoundChannelMode
    {
        Idle,// 闲置
        Playing,// 播放中
        Paused,// 暂停中
        FadingOut,
        FadingIn
    }

    /// <summary>
    /// Idle means the channel holds no sound, and any new request can take it.
    /// </summary>
    private SoundChannelMode mode = SoundChannelMode.Idle;
	/// <summary>
	/// Mode saved by Pause, so that Resume can return to Playing or to a fade that was in progress.
	/// </summary>
	private SoundChannelMode modePrevPause= SoundChannelMode.Idle;

	private DortanorSoundPropVO intro;// 开始音轨
	private System.Action introFinishedCallback;
	/// <summary>
	/// Set once the intro has ended. Until then, UpdatePlaying keeps checking whether the intro is
	/// over.
	/// </summary>
	private bool introPlayed;
	private DortanorSoundPropVO loop;// 循环音轨

    /// <summary>
    /// Called when a fade finishes, or when the sound stops on its own during a fade. Stop clears
    /// it.
    /// </summary>
    private System.Action fadeCompleteCallback;
    /// <summary>
    /// Fade start time in real time (realtimeSinceStartup), so Time.timeScale does not slow fades,
    /// and time spent paused still counts toward the fade.
    /// </summary>
    private float fadeInitialTime;
    private float fadeDuration;

    /// <summary>
    /// Channel-level factor, default 1, multiplied by the prop's volume percent.
    /// </summary>
    private float volume = 1.0f;
    public float Volume
    {
        get { return this.volume; }
        set
        {
            this.volume = value;
            // Applied at once only when Playing or Paused. During a fade, the next fade step picks
            // up the stored value, and an Idle channel gets it when PlaySoundInternal starts the
            // next sound. Example: 0.5 with a prop volume of 80 gives 0.5 * 0.8 = 0.4.
            if (this.mode == SoundChannelMode.Playing ||
                this.mode == SoundChannelMode.Paused)
            {
                this.audio.volume =
                    this.volume * (this.playingSoundProp.volume / 100f);
            }
        }
    }
    /// <summary>
    /// Passed straight to the AudioSource. PlaySoundInternal resets it to 1 for each new track,
    /// including the switch from intro to loop.
    /// </summary>
    public float Pitch
    {
        get { return this.audio.pitch; }
        set { this.audio.pitch = value; }
    }
    public float Time
    {
        get { return this.audio.time; }
        set { this.audio.time = value; }
    }
    /// <summary>
    /// False while paused or fading, even though a sound is loaded. Use Available to test for Idle.
    /// </summary>
    public bool IsPlaying
    {
        get { return this.mode == SoundChannelMode.Playing; }
    }

    public bool Available { get { return mode == SoundChannelMode.Idle; } }
    /// <summary>
    /// A busy channel may be taken over only when its sound does not loop, it is not waiting to
    /// switch from intro to loop track, and no intro or fade callback is still pending.
    /// </summary>
    public bool CanBeReused
    {
        get
        {
            return playingSoundProp == null ||
                (playingSoundProp.loop == false &&
                 (this.loop == null || this.introPlayed) &&
                 this.introFinishedCallback == null &&
                 this.fadeCompleteCallback == null);
        }
    }

    public DortanorSoundPropVO PlayingSoundProp
    {
        get { return this.playingSoundProp; }
    }

    private AudioSource audio;


    /// <summary>
    /// Unity的AudioSource对象的Transform组件。用来观察"3维空间的位置变动"。
    /// 为了频繁使用，事先进行缓存。
    /// </summary>
    private Transform audioTransform;

    private DortanorSoundPropVO playingSoundProp;


    private Transform transformToFollow;

    /// <summary>
    /// Starts with the AudioSource disabled and not playing on awake. PlaySoundInternal enables it
    /// when a sound starts, and Stop disables it again.
    /// </summary>
    public DortanorSoundChannel(AudioSource audio)
    {
        this.audio = audio;
        this.audioTransform = audio.transform;
        this.audio.playOnAwake = false;
        this.audio.enabled = false;
    }
    /// <summary>
    /// Returns without changing any state when the intro is null, its clip cannot be loaded, or the
    /// AudioSource has been destroyed. In those cases the previous loop, follow target and mode
    /// stay as they were.
    /// </summary>
    public void Play(DortanorSoundPropVO intro, DortanorSoundPropVO loop, float introOffset
                      , System.Action introFinishedCallback, Vector3 position
        , Transform transformToFollow, bool followCamera)
    {
        if (intro == null)
        {
            return;
        }
        if (intro.GetAudioClip() == null)
        {
            return;
        }
        if (!this.audio)
        {
            return;
        }

        this.loop = loop;

        // followCamera replaces any given follow target with the main camera's transform when a
        // main camera exists. Otherwise the passed target or the fixed position is used.
        if (followCamera)
        {
            if (Camera.main)
            {
                transformToFollow = Camera.main.transform;
            }
        }
        this.transformToFollow = transformToFollow;

        // Positions the source right away, so it is in place from the first frame. After that,
        // UpdatePlaying keeps it on the target.
        if (transformToFollow)
        {
            this.audioTransform.position = transformToFollow.position;
        }
        else
        {
            this.audioTransform.position = position;
        }

        this.intro = intro;
        if (introFinishedCallback != null)
        {
            this.introFinishedCallback = introFinishedCallback;
        }
        else
        {
            this.introFinishedCallback = null;
        }
        // Every Play restarts the intro phase, even if the channel was already on its loop track.
        this.introPlayed = false;
        this.PlaySoundInternal(intro, introOffset);
        // Set after PlaySoundInternal, so calling Play on a fading or paused channel puts it back
        // to Playing at its full level.
        mode = SoundChannelMode.Playing;
    }
    /// <summary>
    /// Returns the channel to Idle and drops every reference and callback without calling them.
    /// Callers that need a callback must take it before calling Stop.
    /// </summary>
    public void Stop()
    {
        if (!this.audio)
        {
            return;
        }
        this.audio.Stop();
        this.audio.enabled = false;
        this.audio.clip = null;
        this.intro = null;
        this.loop = null;
        this.transformToFollow = null;
        this.playingSoundProp = null;
        this.introFinishedCallback = null;
        this.fadeCompleteCallback = null;
        mode = SoundChannelMode.Idle;
    }
    /// <summary>
    /// Ignored when Idle or already Paused, so a second Pause cannot overwrite the saved mode with
    /// Paused.
    /// </summary>
    public void Pause()
    {
        if (!this.audio)
        {
            return;
        }
        if (this.mode == SoundChannelMode.Paused || this.mode == SoundChannelMode.Idle)
        {
            return;
        }
		this.modePrevPause=this.mode;
        this.audio.Pause();
        this.mode = SoundChannelMode.Paused;
    }
    /// <summary>
    /// Restores the mode saved by Pause, which may be a fade, and restarts the AudioSource from its
    /// paused position.
    /// </summary>
    public void Resume()
    {
        if (this.mode != SoundChannelMode.Paused)
        {
            return;
        }
        this.mode = modePrevPause;
        this.audio.Play();
    }
    public void FadeOut(float time)
    {
        FadeOut(time, null);
    }
    /// <summary>
    /// Starts from the current full level, so a fade-in in progress jumps to full volume before
    /// fading out. It clears the intro callback so that callback is not called while the sound
    /// fades away. The channel is stopped when the fade ends.
    /// </summary>
    public void FadeOut(float time, System.Action completeCallback)
    {
        if (this.mode == SoundChannelMode.Idle)
        {
            return;
        }
        if (!this.audio)
        {
            return;
        }
        this.audio.volume = this.volume * (this.playingSoundProp.volume / 100f);
        this.fadeDuration = time;
        this.fadeInitialTime = UnityEngine.Time.realtimeSinceStartup;
        this.fadeCompleteCallback = completeCallback;
        this.introFinishedCallback = null;
        SetFadeMode(SoundChannelMode.FadingOut);
    }

    public void FadeIn(float time)
    {
        FadeIn(time, null);
    }
    /// <summary>
    /// Drops the volume to 0 and ramps it back to the channel level. Unlike FadeOut, it keeps the
    /// intro callback and leaves the channel playing when done.
    /// </summary>
    public void FadeIn(float time, System.Action completeCallback)
    {
        if (this.mode == SoundChannelMode.Idle)
        {
            return;
        }
        if (!this.audio)
        {
            return;
        }
        this.audio.volume = 0;
        this.fadeDuration = time;
        this.fadeInitialTime = UnityEngine.Time.realtimeSinceStartup;
        this.fadeCompleteCallback = completeCallback;
        SetFadeMode(SoundChannelMode.FadingIn);
    }
    /// <summary>
    /// A paused channel stays paused: the fade mode is the one that Resume restores.
    /// </summary>
    private void SetFadeMode(SoundChannelMode fadeMode)
    {
        if (this.mode == SoundChannelMode.Paused)
        {
            this.modePrevPause = fadeMode;
        }
        else
        {
            this.mode = fadeMode;
        }
    }
    public void Update()
    {
        if (this.mode == SoundChannelMode.Idle)
        {
            return;
        }
        // Paused has no case, so nothing moves, including the follow position.
        switch (this.mode)
        {
            case SoundChannelMode.Playing:
                UpdatePlaying();
                break;
            case SoundChannelMode.FadingOut:
                UpdateFadingOut();
                break;
            case SoundChannelMode.FadingIn:
                UpdateFadingIn();
                break;
        }
    }
    /// <summary>
    /// Returns true when the sound ended and the channel was stopped, telling fade updates not to
    /// touch the released channel.
    /// </summary>
    private bool UpdatePlaying()
    {
        bool toStop = false;
        // Taken before Stop can clear it, so a fade whose sound ends on its own still reports
        // completion.
        System.Action fadeCallback = this.fadeCompleteCallback;
        if (this.transformToFollow)
        {
            this.audioTransform.position = this.transformToFollow.position;
        }

        if (this.introPlayed == false)
        {
            // The intro counts as finished when its configured duration is reached or when
            // playback has ended. With duration 0, only the end of playback counts. Example: a
            // duration of 2.5 on a 4-second clip switches to the loop at 2.5 seconds.
            if ((this.intro.duration != 0 && this.audio.time >= this.intro.duration)
                || !this.audio.isPlaying)
            {
                this.introPlayed = true;
                System.Action callback = this.introFinishedCallback;
                // Cleared before switching tracks so the callback runs only once. It runs after
                // the loop has started or after the channel has been stopped.
                this.introFinishedCallback = null;
                if (this.loop != null)
                {
                    PlaySoundInternal(this.loop, 0);
                }
                else
                {
                    //固有声音结束且没有循环声音时，释放此通道
                    Stop();
                    toStop = true;
                }
                if (callback != null)
                {
                    callback();
                }
            }
        }

        // Also catches the end of a non-looping loop track or a plain sound. After a Stop above,
        // the source is disabled, so this branch calls Stop a second time, which leaves the Idle
        // channel as it was.
        if (!this.audio.isPlaying)
        {
            Stop();
            toStop = true;
        }
        if (toStop && fadeCallback != null)
        {
            fadeCallback();
        }
        return toStop;
    }
    private void UpdateFadingOut()
    {
        // If the sound ended this frame, the channel is already stopped and its callback has been
        // called, so the fade step is skipped.
        if (UpdatePlaying())
        {
            return;
        }

        // Example: channel volume 0.8, prop volume 50, duration 2 and 0.5 seconds elapsed give
        // Lerp(0.8, 0, 0.25) = 0.6, times 0.5 = 0.3. A duration of 0 or less stops the channel on
        // the first update.
        float t = UnityEngine.Time.realtimeSinceStartup - this.fadeInitialTime;
        if (t < this.fadeDuration)
        {
            this.audio.volume =
                Mathf.Lerp(this.volume, 0, t / this.fadeDuration) * (playingSoundProp.volume / 100f);
        }
        else
        {
            this.audio.volume = 0;
            // The callback is taken out before Stop clears it, then called once the channel is
            // Idle, so the callback may start a new sound on this same channel.
            System.Action callback = this.fadeCompleteCallback;
            this.fadeCompleteCallback = null;
            Stop();
            if (callback != null)
            {
                callback();
            }
        }
    }
    private void UpdateFadingIn()
    {
        if (UpdatePlaying())
        {
            return;
        }
        float t = UnityEngine.Time.realtimeSinceStartup - this.fadeInitialTime;
        if (t < this.fadeDuration)
        {
            this.audio.volume =
                Mathf.Lerp(0, this.volume, t / this.fadeDuration) * (playingSoundProp.volume / 100f);
        }
        else
        {
            // Ends exactly at the target level and returns to Playing, so later Volume changes
            // apply directly.
            this.audio.volume = this.volume * (playingSoundProp.volume / 100f);
            this.mode = SoundChannelMode.Playing;
            System.Action callback = this.fadeCompleteCallback;
            this.fadeCompleteCallback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
    /// <summary>
    /// Loads one track into the source: it stops the current clip or enables the disabled source,
    /// applies the prop's loop, volume and distance settings, and starts playback.
    /// </summary>
    private void PlaySoundInternal(DortanorSoundPropVO sp, float offset)
    {
        this.playingSoundProp = sp;

        if (this.audio.enabled)
        {
            this.audio.Stop();
        }
        else
        {
            this.audio.enabled = true;
        }

        this.audio.clip = sp.GetAudioClip();
        this.audio.loop = sp.loop;

        this.audio.volume = this.volume * (sp.volume / 100f);
        this.audio.pitch = 1.0f;

        // Doppler is turned off and pitch is reset to 1 for every track.
        this.audio.dopplerLevel = 0f;
        this.audio.minDistance = sp.minDistance;
        this.audio.maxDistance = sp.maxDistance;
        // An offset past the end of the clip starts the track from 0. Example: an offset of 5 on a
        // 3-second clip plays from 0.
        if (offset < this.audio.clip.length)
        {
            this.audio.time = offset;
        }
        else
        {
            this.audio.time = 0;
        }
        this.audio.Play();
    }

}
/// <summary>
/// 声音组
/// </summary>
public class DortanorSoundGroup
{
    /// <summary>
    /// Group ids. Each is the group's index in DortanorSound's list, matched by the prop's group
    /// attribute.
    /// </summary>
    public const int TYPE_MUSIC = 0;// 音乐
    public const int TYPE_SOUND = 1;// 音响效果
    public const int TYPE_UI = 2;// UI音

    private string name;

    private float volume = 1.0f;
    public float Volume
    {
        get { return volume; }
        set
        {
            volume = value;
            // Overwrites every channel's volume with the group value, replacing any volume set on
            // a single channel.
            for (int i = 0; i < this._channels.Length; ++i)
            {
                this._channels[i].Volume = volume;
            }
        }
    }

    private DortanorSoundChannel[] _channels;
    /// <summary>
    /// While set, every Play overload returns null instead of starting a sound.
    /// </summary>
    private bool paused;

    public int GetChannelCount()
    {
        return _channels.Length;
    }

    public string Name
    {
        get { return name; }
    }

    /// <summary>
    /// Creates channelsCount child objects named Channel_0, Channel_1 and so on under go. Each gets
    /// its own AudioSource wrapped in a channel.
    /// </summary>
    public DortanorSoundGroup(GameObject go, string nameStr, int channelsCount)
    {
        this.name = nameStr;

        _channels = new DortanorSoundChannel[channelsCount];
        for (int i = 0; i < channelsCount; i++)
        {
            GameObject newGameObj = new GameObject("Channel_" + i);
            newGameObj.transform.parent = go.transform;
            _channels[i] = new DortanorSoundChannel(newGameObj.AddComponent<AudioSource>());
        }

    }

    /// <summary>
    /// Channels only advance intros, loops, following and fades when this runs.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < _channels.Length; i++)
        {
            _channels[i].Update();
        }
    }

    /// <summary>
    /// Plays an intro followed by an optional loop track, following the main camera. Returns null
    /// when the intro is null, the group is paused, or no channel can be freed.
    /// </summary>
    public DortanorSoundChannel Play(DortanorSoundPropVO intro, DortanorSoundPropVO loop, float introOffset, System.Action introFinishedCallback)
    {
        if (intro == null)
        {
            return null;
        }
        if (this.paused)
        {
            return null;
        }
        DortanorSoundChannel channel = GetFreeChannel(intro);
        if (channel != null)
        {
            channel.Play(intro, loop, introOffset, introFinishedCallback, Vector3.zero, null, true);
        }
        return channel;
    }


    public DortanorSoundChannel Play(DortanorSoundPropVO sound)
    {
        if (sound == null)
        {
            return null;
        }
        if (this.paused)
        {
            return null;
        }
        DortanorSoundChannel channel = GetFreeChannel(sound);
        if (channel != null)
        {
            // Follows the main camera, with no intro-finished callback and no loop track.
            channel.Play(sound, null, 0, null, Vector3.zero, null, true);
        }
        return channel;
    }

    //播放音乐或声音
    public DortanorSoundChannel Play(DortanorSoundPropVO sound, Vector3 position)
    {
        if (sound == null)
        {
            return null;
        }
        if (this.paused)
        {
            return null;
        }

        DortanorSoundChannel channel = GetFreeChannel(sound);
        if (channel != null)
        {
            // Fixed world position with no follow target.
            channel.Play(sound, null, 0, null, position, null, false);
        }
        return channel;
    }

    public DortanorSoundChannel Play(DortanorSoundPropVO sound, Transform transformToFollow)
    {
        if (sound == null)
        {
            return null;
        }
        if (this.paused)
        {
            return null;
        }
        DortanorSoundChannel channel = GetFreeChannel(sound);
        if (channel != null)
        {
            // Follows the given transform each frame until the sound ends.
            channel.Play(sound, null, 0, null, Vector3.zero, transformToFollow, false);
        }
        return channel;
    }

    /// <summary>
    /// Matches the prop object by reference, so every channel currently holding that prop stops.
    /// </summary>
    public void Stop(DortanorSoundPropVO sound)
    {
        if (sound == null)
        {
            return;
        }
        for (int i = 0; i < this._channels.Length; ++i)
        {
            if (this._channels[i].PlayingSoundProp == sound)
            {
                this._channels[i].Stop();
            }
        }
    }
    public void Stop()
    {
        for (int i = 0; i < this._channels.Length; ++i)
        {
            this._channels[i].Stop();
        }
    }

    public void Pause()
    {
        // Blocks new Play calls until Resume, besides pausing every busy channel.
        this.paused = true;
        for (int i = 0; i < this._channels.Length; ++i)
        {
            this._channels[i].Pause();
        }
    }
    public void Resume()
    {
        this.paused = false;
        for (int i = 0; i < this._channels.Length; ++i)
        {
            this._channels[i].Resume();
        }
    }
    /// <summary>
    /// Fades every busy channel over the same time. Idle channels ignore the call.
    /// </summary>
    public void FadeOutAll(float time)
    {
        for (int i = 0; i < _channels.Length; ++i)
        {
            _channels[i].FadeOut(time);
        }
    }

    /// <summary>
    /// Counts any non-Idle channel, including paused and fading ones.
    /// </summary>
    public bool IsPlaying()
    {
        for (int i = 0; i < _channels.Length; ++i)
        {
            if (_channels[i].Available == false)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsPlayingSound(DortanorSoundPropVO sound)
    {
        if (sound == null)
        {
            return false;
        }
        for (int i = 0; i < this._channels.Length; ++i)
        {
            if (this._channels[i].PlayingSoundProp == sound)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only channels in Playing mode count, so paused or fading channels are skipped.
    /// </summary>
    public DortanorSoundChannel GetFirstPlayingChannel()
    {
        for (int i = 0; i < this._channels.Length; ++i)
        {
            if (this._channels[i].IsPlaying)
            {
                return this._channels[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Picks a channel in three passes: the first Idle one; else the first reusable channel playing
    /// a lower-priority prop; else the first reusable one with equal priority. A larger priority
    /// number wins. Example: a priority 5 request with channels at 7, 3 (looping) and 3 takes the
    /// third. Taken channels are stopped, which drops their callbacks without calling them.
    /// </summary>
    private DortanorSoundChannel GetFreeChannel(DortanorSoundPropVO sp)
    {
        for (int i = 0; i < _channels.Length; ++i)
        {
            if (_channels[i].Available)
            {
                return _channels[i];
            }
        }

        for (int i = 0; i < _channels.Length; ++i)
        {
            // PlayingSoundProp is set here, because only a channel whose Play succeeded leaves
            // Idle.
            if (sp.priority > _channels[i].PlayingSoundProp.priority
                 && _channels[i].CanBeReused)
            {
                _channels[i].Stop();
                return _channels[i];
            }
        }

        for (int i = 0; i < _channels.Length; ++i)
        {
            if (sp.priority == _channels[i].PlayingSoundProp.priority
                && _channels[i].CanBeReused)
            {
                _channels[i].Stop();
                return _channels[i];
            }
        }
        return null;
    }

    public void Clear()
    {
        Stop();
    }
}
