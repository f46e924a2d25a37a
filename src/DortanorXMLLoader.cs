using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XML 列表读写。文件是 HowinXMLListInfo&lt;T&gt; 的 XmlSerializer 格式：根节点 list，每条数据一个 item 节点。
/// Load 读 Resources 下的 TextAsset（path 不带扩展名），Save 写到 Application.dataPath/Resources/path.xml
/// </summary>
public class DortanorXMLLoader
{
    public T[] Load<T>(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
        {
            DortanorLog.Error("XML 文件不存在:" + path);
            return new T[0];
        }
        HowinXMLListInfo<T> info = Parse<T>(asset.text);
        if (info == null || info.Items == null)
        {
            return new T[0];
        }
        return info.Items;
    }

    public HowinXMLListInfo<T> Parse<T>(string text)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(HowinXMLListInfo<T>));
            using (StringReader reader = new StringReader(text))
            {
                return (HowinXMLListInfo<T>)serializer.Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            DortanorLog.Error("XML 格式错误:" + e.Message);
            return null;
        }
    }

    public string ToXml<T>(HowinXMLListInfo<T> info)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(HowinXMLListInfo<T>));
        using (StringWriter writer = new StringWriter())
        {
            serializer.Serialize(writer, info);
            return writer.ToString();
        }
    }

    public void Save<T>(HowinXMLListInfo<T> info, string path)
    {
        string file = Path.Combine(Path.Combine(Application.dataPath, "Resources"), path + ".xml");
        string dir = Path.GetDirectoryName(file);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllText(file, ToXml(info), Encoding.UTF8);
    }
}
