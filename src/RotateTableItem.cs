/*
 * Fills this component's fields with one wheel-prize row from the RotateTableItem XML resource,
 * picking the row whose first child equals the requested ID. A caller such as
 * RotateTableItemManager adds the component and then calls ReadXml. The constructor that takes an
 * ID calls ReadXml too. Each instance's Start overwrites the static instance field, so it holds
 * whichever item started last.
 */
using System.IO;
using System.Xml;
using UnityEngine;

/*
 * @Description  xml读取转盘物品数据
 */

//转盘物品实例
public class RotateTableItem : MonoBehaviour
{
    public static RotateTableItem instance;
    public string remarks;
    public int id;
    public int itemId;
    public float weight;
    public string name;
    public int count;
    private string filePath;
    int km;
    public int Count
    {
        get
        {
            return km;
        }
        set
        {
            km = value;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public RotateTableItem()
    { }
    public RotateTableItem(int _id)
    {
        ReadXml(_id);
    }

    //xml文件读取
    public void ReadXml(int _id)
    {
        //文件路径
        filePath = Application.dataPath + "/Resources/data/RotateTableItem.xml";
        //判断文件是否存在
        TextAsset xmlAsset = Resources.Load<TextAsset>("data/RotateTableItem");
        // If the resource is not found, nothing is read and every field keeps its default of 0 or
        // null.
        if (xmlAsset != null)
        {
            XmlDataDocument doc = new XmlDataDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlAsset.text);
            // A document without this root element makes SelectSingleNode return null, so this
            // line throws.
            XmlNodeList itemList = doc.SelectSingleNode("ArrayOfRotateTableItemhyj").ChildNodes;
            foreach (XmlElement item in itemList)
            {
                // The first child of each row is taken as its ID, so element order in the file
                // matters.
                if (item.Name == "RotateTableItemhyj" && int.Parse(item.FirstChild.InnerText) == _id)
                {
                    // Child elements with other names are ignored, and if several rows share the
                    // ID, the later row overwrites the earlier one's values.
                    foreach (XmlElement childItem in item)
                    {
                            if (childItem.Name == "ItemID")
                        {
                            itemId = int.Parse(childItem.InnerText);
                        }
                        else if (childItem.Name == "Name")
                        {
                            name = childItem.InnerText;
                        }
                        else if (childItem.Name == "Count")
                        {
                            // Writes the public count field, not the Count property, which reads
                            // the separate km field.
                            count = int.Parse(childItem.InnerText);
                            Debug.LogError(count);
                        }
                        else if (childItem.Name == "Remarks")
                        {
                            remarks = childItem.InnerText;
                        }
                        else if (childItem.Name == "Weight")
                        {
                            // The weight is parsed but not used anywhere in this document.
                            weight = float.Parse(childItem.InnerText);
                        }
                    }
                }
            }
            
        }
    }

}
