/*
 * Keeps a text label showing how many of one item are owned. While enabled it listens for item
 * count change events and refreshes when the changed id matches its own; it also refreshes on
 * enable and on Init.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemListener : MonoBehaviour {
    public Text m_labelNumber;
    public ItemIDCustom m_itmeID;

    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        Refresh();
    }

    public void Init(ItemIDCustom id, Text label)
    {
        m_itmeID = id;
        m_labelNumber = label;
        Refresh();
    }


    public void OnDisable()
    {
        // Removing the listener here pairs with the subscription in OnEnable, so a disabled
        // listener gets no events.
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }

    public void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent itemEvent = (ItemCountChangeEvent)evt;
        if (itemEvent.itemId == (int)m_itmeID)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        if (m_labelNumber != null)
            m_labelNumber.text = ItemManager.instance.GetItem(m_itmeID).Count.ToString();
    }


}
