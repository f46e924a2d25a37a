using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 配置文件读写。配置是XmlSerializer格式的xml（List&lt;T&gt;的根节点是ArrayOfT），
/// 随包的放在Resources/data/下；writeConfigToFile写出的新版本放在persistentDataPath/config/下，
/// 写出后通知注册了这个配置的回调（OnCfgUpdateResult），回调里一般会重新loadConfig
/// </summary>
public static class FileUtil
{
    public delegate void OnLoadResResult<T>(T res, bool isNewVerResDirty);

    private const string RES_DIR = "data/";
    private const string IMG_DIR = "img/";

    private static Dictionary<string, CallBack_Void_S> updateCallbacks = new Dictionary<string, CallBack_Void_S>();

    private static string UpdatedPath(string cfgName)
    {
        return Path.Combine(Path.Combine(Application.persistentDataPath, "config"), cfgName + ".xml");
    }

    /// <summary>
    /// 读配置到data里。读不到时data不变，返回false
    /// </summary>
    /// <param name="cfgName">配置名</param>
    /// <param name="data">读出的数据</param>
    /// <param name="callback">配置有新版本时回调，参数是配置名</param>
    /// <param name="checkUpdate">是否先读新版本（writeConfigToFile写出的），false时只读随包的</param>
    public static bool loadConfig<T>(string cfgName, ref T data, CallBack_Void_S callback = null, bool checkUpdate = true)
    {
        if (callback != null)
        {
            CallBack_Void_S old;
            updateCallbacks.TryGetValue(cfgName, out old);
            updateCallbacks[cfgName] = (CallBack_Void_S)Delegate.Combine(Delegate.Remove(old, callback), callback);
        }

        string text = null;
        string updated = UpdatedPath(cfgName);
        if (checkUpdate && File.Exists(updated))
        {
            text = File.ReadAllText(updated);
        }
        else
        {
            TextAsset asset = Resources.Load<TextAsset>(RES_DIR + cfgName);
            if (asset != null) text = asset.text;
        }
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogWarning("配置文件不存在: " + cfgName);
            return false;
        }

        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(text))
            {
                data = (T)serializer.Deserialize(reader);
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("配置文件格式错误: " + cfgName + " " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// 把数据写成配置文件（新版本），notify为true时通知这个配置的回调
    /// </summary>
    public static void writeConfigToFile<T>(string cfgName, T data, bool notify = true)
    {
        string path = UpdatedPath(cfgName);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StreamWriter writer = new StreamWriter(path))
        {
            serializer.Serialize(writer, data);
        }

        CallBack_Void_S callback;
        if (notify && updateCallbacks.TryGetValue(cfgName, out callback) && callback != null)
        {
            callback(cfgName);
        }
    }

    /// <summary>
    /// 取图片（Resources/img/下），取到后回调。没有新版本资源，所以isNewVerResDirty为false
    /// </summary>
    public static void getImg(string imgName, OnLoadResResult<Texture> callback)
    {
        Texture tex = Resources.Load<Texture>(IMG_DIR + imgName);
        if (callback != null)
        {
            callback(tex, false);
        }
    }
}
