using UnityEngine;

/*
 * @Description  转盘物品管理类
 */

public class RotateTableItemManager : MonoBehaviour
{
    public static RotateTableItemManager instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Adds a new item component to this object on every call and reads the XML file each time.
    /// </summary>
    public RotateTableItem GetItem(int itemId)
    {
        RotateTableItem item = gameObject.AddComponent<RotateTableItem>();
        item.ReadXml(itemId);
        return item;
    }
}
