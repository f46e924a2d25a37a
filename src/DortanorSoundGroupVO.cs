/*
 * XML record for a sound group, holding its id, channel count and name.
 */
using System.Xml.Serialization;

public class DortanorSoundGroupVO : DortanorXMLItemInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("count")]
    public int count;
    [XmlAttribute("name")]
    public string name;
}
