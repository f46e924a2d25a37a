using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景音乐和音效。声音开关（IsMusicOn）保存在 PlayerPrefs；关闭时不播放任何声音。
/// 声音文件从 Resources/Audios/ 加载，面板上设置了的 AudioClip 优先
/// </summary>
public class MusicManager : MonoBehaviour
{
    private static MusicManager _instance;

    /// <summary>
    /// 场景里没有时新建一个（DontDestroyOnLoad）
    /// </summary>
    public static MusicManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MusicManager>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("MusicManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<MusicManager>();
                }
            }
            return _instance;
        }
    }

    public const string AUDIO_DIR = "Audios/";
    private const string KEY_MUSIC_ON = "music_manager_music_on";

    public const string BGM_MENU = "bgm_menu";
    public const string BGM_START = "bgm_start";
    public const string BGM_BOSS = "bgm_boss";

    /// <summary> 同时播放的界面音效数 </summary>
    public int uiChannelCount = 4;
    /// <summary> ReductionSound 后背景音乐的音量 </summary>
    public float reductionVolume = 0.3f;
    public float bgmVolume = 1f;

    public AudioClip m_GuideRiderMusic;
    public AudioClip m_GuideShootMusic;
    public AudioClip m_HitMonster;
    public AudioClip m_MonsterSound;
    public AudioClip m_PushMechaBear;
    public AudioClip m_HitMonsterCoin;

    private AudioSource bgmSource;
    private AudioSource soundSource;
    private List<AudioSource> uiSources = new List<AudioSource>();
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    private string curBGM = "";
    private bool bgmPaused = false;
    private bool isMusicOn = true;

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            return;
        }
        _instance = this;
        isMusicOn = PlayerPrefs.GetInt(KEY_MUSIC_ON, 1) == 1;
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        bgmSource.playOnAwake = false;
        bgmSource.volume = bgmVolume;
        soundSource = gameObject.AddComponent<AudioSource>();
        soundSource.playOnAwake = false;
        for (int i = 0; i < uiChannelCount; i++)
        {
            AudioSource s = gameObject.AddComponent<AudioSource>();
            s.playOnAwake = false;
            uiSources.Add(s);
        }
        if (m_GuideRiderMusic == null) m_GuideRiderMusic = GetClip("guide_rider");
        if (m_GuideShootMusic == null) m_GuideShootMusic = GetClip("guide_shoot");
        if (m_HitMonster == null) m_HitMonster = GetClip("hit_monster");
        if (m_MonsterSound == null) m_MonsterSound = GetClip("monster_sound");
        if (m_PushMechaBear == null) m_PushMechaBear = GetClip("push_mecha_bear");
        if (m_HitMonsterCoin == null) m_HitMonsterCoin = GetClip("hit_monster_coin");
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    // ================= 开关 =================

    public bool IsMusicOn
    {
        get { return isMusicOn; }
    }

    /// <summary>
    /// 切换声音开关并保存。关闭时停下所有声音，打开时继续播放当前背景音乐
    /// </summary>
    public void Toogle()
    {
        isMusicOn = !isMusicOn;
        PlayerPrefs.SetInt(KEY_MUSIC_ON, isMusicOn ? 1 : 0);
        PlayerPrefs.Save();
        if (isMusicOn)
        {
            if (curBGM.Length > 0 && !bgmPaused) bgmSource.Play();
        }
        else
        {
            bgmSource.Stop();
            StopUIAudio();
            soundSource.Stop();
        }
    }

    /// <summary> 降低背景音乐音量（如角色界面播放角色语音时） </summary>
    public void ReductionSound()
    {
        bgmSource.volume = bgmVolume * reductionVolume;
    }

    /// <summary> 恢复背景音乐音量 </summary>
    public void RecoverSound()
    {
        bgmSource.volume = bgmVolume;
    }

    // ================= 资源 =================

    /// <summary>
    /// Resources/Audios/ 下的声音，加载过的缓存起来
    /// </summary>
    public AudioClip GetClip(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip) || clip == null)
        {
            clip = Resources.Load<AudioClip>(AUDIO_DIR + name);
            clips[name] = clip;
        }
        return clip;
    }

    // ================= 背景音乐 =================

    public string CurrentBGM
    {
        get { return curBGM; }
    }

    public void PlayBGM(string name, bool loop = true)
    {
        AudioClip clip = GetClip(name);
        curBGM = name;
        bgmPaused = false;
        bgmSource.clip = clip;
        bgmSource.loop = loop;
        if (isMusicOn && clip != null) bgmSource.Play();
    }

    public void PlayMenuBGM(bool loop = true)
    {
        PlayBGM(BGM_MENU, loop);
    }

    public void PlayStartBGM(bool loop)
    {
        PlayBGM(BGM_START, loop);
    }

    public void PlayBossBGM(bool loop)
    {
        PlayBGM(BGM_BOSS, loop);
    }

    public bool isMenuBGM()
    {
        return curBGM == BGM_MENU && !bgmPaused;
    }

    public void PauseBGM()
    {
        bgmPaused = true;
        bgmSource.Pause();
    }

    public void StopBGM()
    {
        curBGM = "";
        bgmPaused = false;
        bgmSource.Stop();
    }

    // ================= 音效 =================

    public void Play(AudioClip clip)
    {
        if (!isMusicOn || clip == null) return;
        soundSource.PlayOneShot(clip);
    }

    public void PlayAudioByString(string name)
    {
        Play(GetClip(name));
    }

    /// <summary>
    /// 在界面音效通道上播放。stopLast 为 true 时先停下该通道正在播的音效
    /// </summary>
    public static void PlayOneShotUI(AudioClip clip, bool stopLast = false, int channel = -1)
    {
        instance.PlayUI(clip, stopLast, channel);
    }

    /// <summary>
    /// channel 小于0时用第一个空闲的通道，都在播放时用第一个通道
    /// </summary>
    public void PlayUI(AudioClip clip, bool stopLast, int channel)
    {
        if (!isMusicOn || clip == null || uiSources.Count == 0) return;
        AudioSource source = null;
        if (channel >= 0)
        {
            source = uiSources[Mathf.Min(channel, uiSources.Count - 1)];
        }
        else
        {
            for (int i = 0; i < uiSources.Count; i++)
            {
                if (!uiSources[i].isPlaying)
                {
                    source = uiSources[i];
                    break;
                }
            }
            if (source == null) source = uiSources[0];
        }
        if (stopLast) source.Stop();
        source.clip = clip;
        source.Play();
    }

    public void PlayUIByString(string name)
    {
        PlayUI(GetClip(name), false, -1);
    }

    public void StopUIAudio()
    {
        for (int i = 0; i < uiSources.Count; i++)
        {
            uiSources[i].Stop();
        }
    }

    public void PlayButtonClick() { PlayUIByString("button_click"); }

    public void PlayBackButtonClick() { PlayUIByString("button_back"); }

    public void PlayChangePage() { PlayUIByString("change_page"); }

    public void PlayGetReward() { PlayUIByString("get_reward"); }

    public void PlayBetAniMusic() { PlayUIByString("bet_ani"); }

    public void PlayMenuStart() { PlayUIByString("menu_start"); }

    public void PlayRandomGift(bool stopLast) { PlayUI(GetClip("random_gift"), stopLast, -1); }

    public void PlayHurt() { PlayAudioByString("hurt"); }

    public void PlayGameOver() { PlayAudioByString("game_over"); }

    public void PlayDuck() { PlayAudioByString("duck"); }

    public void PlayFlySelect(int index) { PlayUIByString("fly_select_" + index); }

    /// <summary>
    /// 选中角色时的语音，isShow 为 false（模型不在镜头里）时只播按钮音
    /// </summary>
    public void PlayRoleEnter(int roleId, bool isShow) { PlaySelect("role_enter_", roleId, isShow); }

    public void PlaySelectPet(int petId, bool isShow) { PlaySelect("select_pet_", petId, isShow); }

    public void PlaySelectPetEgg(int petId, bool isShow) { PlaySelect("select_pet_egg_", petId, isShow); }

    public void PlaySelectRider(int riderId, bool isShow) { PlaySelect("select_rider_", riderId, isShow); }

    private void PlaySelect(string prefix, int id, bool isShow)
    {
        if (isShow)
        {
            PlayUI(GetClip(prefix + id), true, 0);
        }
        else
        {
            PlayButtonClick();
        }
    }

    public void PlayerRoleSound(int roleIndex) { PlayUI(GetClip("role_sound_" + roleIndex), true, 0); }

    public void PlayUpgradeRole(int roleIndex) { PlayUIByString("upgrade_role_" + roleIndex); }

    public void PlayUpgradeRoleMax(int roleIndex) { PlayUIByString("upgrade_role_max_" + roleIndex); }

    public void PlayUpgradePet(int petId) { PlayUIByString("upgrade_pet_" + petId); }

    public void PlayUpgradeRider(int riderId) { PlayUIByString("upgrade_rider_" + riderId); }
}
