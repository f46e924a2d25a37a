/*
 * Describes one sound read from XML and loads its AudioClip from Resources on first use, then
 * caches it.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DortanorSoundPropVO : DortanorXMLItemInfo
{
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("group")]
    public int group;
    [XmlAttribute("path")]
    public string path;
    [XmlAttribute("loop")]
    public bool loop;
    /// <summary>
    /// Seconds after which an intro switches to its loop. A value of 0 waits for playback to end.
    /// </summary>
    [XmlAttribute("duration")]
    public float duration;
    [XmlAttribute("preload")]
    public bool preload;

    /// <summary>
    /// A higher value can take a busy channel in DortanorSoundGroup. Default 5.
    /// </summary>
    [XmlAttribute("priority")]
    public int priority = 5;
    /// <summary>
    /// Percent, default 100, multiplied with the channel volume.
    /// </summary>
    [XmlAttribute("volume")]
    public int volume = 100;

    [XmlAttribute("minDistance")]
    public float minDistance = 5f;
    [XmlAttribute("maxDistance")]
    public float maxDistance = 100f;

    private AudioClip audioClip;
    public AudioClip GetAudioClip()
    {
        // A failed load is not cached, so each later call tries again and logs again.
        if(audioClip == null)
        {
            if (!string.IsNullOrEmpty(path))
            {
                audioClip = Resources.Load(path) as AudioClip;
            }
            if (audioClip == null)
            {
                DortanorLog.Error("声音不存在:" + path);
            }
        }
        return audioClip;
    }

    public bool HasAudioClip()
    {
        return audioClip != null;
    }
}
