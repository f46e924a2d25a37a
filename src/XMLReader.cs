using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 单个对象的 XML 读写（XmlSerializer 格式）。编辑模式读写 dir/fileName 文件；
/// 运行模式从 Resources 读 TextAsset（路径不带扩展名）
/// </summary>
public class XMLReader<T> where T : class
{
    private string dir;
    private string fileName;

    public XMLReader(string dir, string fileName)
    {
        this.dir = dir;
        this.fileName = fileName;
    }

    public string FilePath
    {
        get
        {
            string name = fileName;
            if (!Path.HasExtension(name)) name += ".xml";
            return Path.Combine(dir, name);
        }
    }

    public void ExportXMLDataInEditorMode(T data)
    {
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllText(FilePath, ToXml(data), Encoding.UTF8);
    }

    public T ImportXMLDataInEditorMode()
    {
        if (!File.Exists(FilePath))
        {
            Debug.LogError("XML 文件不存在:" + FilePath);
            return null;
        }
        return FromXml(File.ReadAllText(FilePath));
    }

    public static T ImportXMLDataInPlayingMode(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(Path.ChangeExtension(path, null));
        if (asset == null)
        {
            Debug.LogError("XML 文件不存在:" + path);
            return null;
        }
        return FromXml(asset.text);
    }

    public static string ToXml(T data)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringWriter writer = new StringWriter())
        {
            serializer.Serialize(writer, data);
            return writer.ToString();
        }
    }

    public static T FromXml(string text)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(text))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("XML 格式错误:" + e.Message);
            return null;
        }
    }
}
