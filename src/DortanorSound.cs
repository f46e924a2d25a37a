/*
 * Central sound manager. It owns the sound groups, indexed by group id, and a table from name to
 * prop, filled from XML or from a given array. Loading props creates the default three groups when
 * none exist. Play, stop and query calls look up the prop by name and forward to the group given
 * by its group attribute. Volume, pause, resume and stop calls go to one group or to all of them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// 声音系统
/// </summary>
public class DortanorSound : DortanorInstanceMono<DortanorSound>
{
    /// <summary>
    /// The index in this list is the group id used by props and by the int overloads below.
    /// </summary>
    private List<DortanorSoundGroup> groupList = new List<DortanorSoundGroup>();

    /// <summary>
    /// Keyed by prop name, so names must be unique.
    /// </summary>
    private Dictionary<string, DortanorSoundPropVO> propDic = new Dictionary<string, DortanorSoundPropVO>();

    /// <summary>
    /// Stops every channel before dropping the groups and props.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Clear();
    }
    private void Clear()
    {
        for (int i = 0; i < this.groupList.Count; i++)
        {
            this.groupList[i].Clear();
        }
        this.groupList.Clear();
        this.propDic.Clear();
    }

    /// <summary>
    /// 增加默认组
    /// </summary>
    public void AddGroup()
    {
        AddGroup(2, 8, 16);
    }

    public void AddGroup(int musicCount, int UICount, int soundCount)
    {
        // Group order fixes the ids: 0 MUSIC, 1 SOUND, 2 UI, matching DortanorSoundGroup TYPE_
        // constants and the prop's group attribute. The UICount parameter sizes SOUND and
        // soundCount sizes UI.
        AddGroup("MUSIC", musicCount);
        AddGroup("SOUND", UICount);
        AddGroup("UI", soundCount);
    }

    public void AddGroup(string nameStr, int count)
    {
        GameObject go = new GameObject("Group_" + nameStr);
        // Group objects are parented under this manager, so Unity destroys them along with it.
        go.transform.parent = transform;
        groupList.Add(new DortanorSoundGroup(go, nameStr, count));
    }


    public void LoadProp(string propPathVal, Func<string, DortanorSoundPreType> propPre = null)
    {
        DortanorSoundPropVO[] configPropList = DortanorInstanceEasy<DortanorXMLLoader>.Instance.Load<DortanorSoundPropVO>(propPathVal);
        CreatSoundProp(configPropList, propPre);
    }

    public void LoadProp(DortanorSoundPropVO[] propConfigList, System.Func<string, DortanorSoundPreType> propPre)
    {
        CreatSoundProp(propConfigList, propPre);
    }
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a duplicate name. Props earlier in the list stay
    /// registered, and the rest are not processed.
    /// </summary>
    private void CreatSoundProp(DortanorSoundPropVO[] propConfigList, System.Func<string, DortanorSoundPreType> propPre)
    {
        if (groupList.Count == 0)
        {
            AddGroup();
        }
        for (int i = 0; i < propConfigList.Length; i++)
        {
            DortanorSoundPropVO sp = propConfigList[i];
            this.propDic.Add(sp.name, sp);
            //预加载
            DortanorSoundPreType type = DortanorSoundPreType.AUTO;
            // propPre decides per name. Without it, every prop is treated as AUTO.
            if(propPre != null)
            {
                type = propPre(sp.name);
            }

            // LOAD always loads the clip now. AUTO follows the prop's preload attribute. Any other
            // value leaves loading to the first play.
            if(type == DortanorSoundPreType.LOAD || (type == DortanorSoundPreType.AUTO && sp.preload))
            {
                sp.GetAudioClip();
            }
        }
    }

    #region 音量

    private float volume = 1.0f;
    /// <summary>
    /// 获取总音量
    /// </summary>
    public float GetVolume()
    {
        return volume;
    }

    /// <summary>
    /// 获取组音量
    /// </summary>
    public float GetVolume(int groupID)
    {
        return GetGroup(groupID).Volume;
    }

    /// <summary>
    /// 设置总音量
    /// </summary>
    public void SetVolume(float volumeVal)
    {
        // Sets every group to this value, replacing any per-group volume set earlier. The master
        // value is not multiplied with group volumes.
        volume = volumeVal;

        for (int i = 0; i < this.groupList.Count; i++)
        {
            this.groupList[i].Volume = this.volume;
        }
    }

    /// <summary>
    /// 设置组音量
    /// </summary>
    public void SetVolume(int groupId, float volumeVal)
    {
        // A later SetVolume(float) call overwrites this group value.
        GetGroup(groupId).Volume = volumeVal;
    }

    #endregion

    /// <summary>
    /// 是否播放
    /// </summary>  
    public bool IsPlaying(int groupID)
    {
        return GetGroup(groupID).IsPlaying();
    }
    /// <summary>
    /// 暂停
    /// </summary>  
    public void Pause()
    {
        for (int i = 0; i < this.groupList.Count; i++)
        {
            this.groupList[i].Pause();
        }
    }
    public void Pause(int groupID)
    {
        GetGroup(groupID).Pause();
    }
    /// <summary>
    /// 恢复已暂停的声音和音乐
    /// </summary>  
    public void Resume()
    {
        for (int i = 0; i < this.groupList.Count; i++)
        {
            this.groupList[i].Resume();
        }
    }
    public void Resume(int groupID)
    {
        GetGroup(groupID).Resume();
    }
    /// <summary>
    /// 停止播放
    /// </summary>  
    public void Stop()
    {
        for (int i = 0; i < this.groupList.Count; i++)
        {
            this.groupList[i].Stop();
        }
    }
    public void Stop(int groupID)
    {

        GetGroup(groupID).Stop();
    }

    #region Getter

    public Dictionary<string, DortanorSoundPropVO> GetProp()
    {
        return this.propDic;
    }

    public List<DortanorSoundGroup> GetGroupList()
    {
        return this.groupList;
    }

    private DortanorSoundGroup GetGroup(int groupInd)
    {
        // Logs an error and returns null when the index is outside the list or the entry is null.
        if (this.groupList == null || groupInd < 0 || this.groupList.Count <= groupInd || this.groupList[groupInd] == null)
        {
            DortanorLog.Error("找不到声音组：" + groupInd);
            return null;
        }
        return this.groupList[groupInd];
    }
    private DortanorSoundPropVO GetProp(string sndName)
    {
        DortanorSoundPropVO prop;
        // Logs an error and returns null when no prop has that name.
        if (this.propDic.TryGetValue(sndName, out prop))
        {
            return prop;
        }
        else
        {
            DortanorLog.Error("找不到声音：" + sndName);
            return null;
        }
    }

    #endregion

    #region 播放声音
    public DortanorSoundChannel Play(string sndName)
    {
        DortanorSoundPropVO prop = GetProp(sndName);
        // Routes to the group given by the prop's group id. The channel, or null, comes from that
        // group.
        return GetGroup(prop.group).Play(prop);
    }
    public DortanorSoundChannel Play(string sndName, Vector3 position)
    {
        DortanorSoundPropVO prop = GetProp(sndName);
        return GetGroup(prop.group).Play(prop, position);
    }
    public DortanorSoundChannel Play(string sndName, Transform transformToFollow)
    {
        DortanorSoundPropVO prop = GetProp(sndName);
        return GetGroup(prop.group).Play(prop, transformToFollow);
    }

    public DortanorSoundChannel PlayRandom(string[] sndName)
    {
        // Range with int arguments excludes the maximum, so any index from 0 to Length - 1 can be
        // chosen. An empty array makes index 0 throw IndexOutOfRangeException.
        string name = sndName[UnityEngine.Random.Range(0, sndName.Length)];
        return Play(name);
    }

    public DortanorSoundChannel PlayRandom(string[] sndName, Vector3 position)
    {
        string name = sndName[UnityEngine.Random.Range(0, sndName.Length)];
        return Play(name, position);
    }

    #endregion

    #region 停止播放声音

    public bool IsPlaying(string sndName)
    {
        DortanorSoundPropVO prop = GetProp(sndName);
        // True while any channel of the group holds the prop, including paused or fading channels.
        // Once an intro has switched to its loop track, the channel holds the loop prop, so asking
        // for the intro's name then returns false.
        return GetGroup(prop.group).IsPlayingSound(prop);
    }
    public void Stop(string sndName)
    {
        DortanorSoundPropVO prop = GetProp(sndName);
        GetGroup(prop.group).Stop(prop);
    }
    #endregion
}
