using System;
using System.Xml.Serialization;

/// <summary>
/// XML 列表文件的根节点，每条数据一个 item 节点
/// </summary>
[XmlRoot("list")]
[Serializable]
public class HowinXMLListInfo<T>
{
    [XmlElement("item")]
    public T[] Items;
}
