/*
 * Builds a name-to-clip lookup from the inspector list on Awake and exposes the last instance that
 * woke statically for lookups by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MusicItem : MonoBehaviour
{
    public static MusicItem instance;
    public List<MusicItemVO> itemList = new List<MusicItemVO>();
    public Dictionary<string, AudioClip> itemDic = new Dictionary<string, AudioClip>();

    public void Awake()
    {
        instance = this;
        InitMusic();
    }

    public void InitMusic()
    {
        itemDic.Clear();
        for (int i = 0; i < itemList.Count; i++)
        {
            MusicItemVO vo = itemList[i];
            // Entries with a null or empty name or a missing clip are skipped. A repeated name
            // makes Dictionary.Add throw.
            if (vo != null && vo.name != null && vo.name.Length > 0 && vo.clip != null)
            {
                itemDic.Add(vo.name, vo.clip);
            }
        }
    }
    //根据音乐名字获取Clip文件
    public AudioClip GetAudioClip(string clipName)
    {
        AudioClip clip;
        // Returns null for an unknown name. A null name throws from TryGetValue.
        if (itemDic.TryGetValue(clipName, out clip))
        {
            return clip;
        }
        return null;
    }
}

[Serializable]
public class MusicItemVO
{
    public string name;
    public AudioClip clip;
}
