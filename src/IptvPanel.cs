/*
 * Base component for panels whose Button and Toggle children IptvManager navigates. Enabling a
 * panel passes it to InitButtons and disabling it calls outPanel, both only when a manager
 * instance exists. The press hooks return false and the hold and Cancel hooks do nothing until a
 * subclass overrides them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class IptvPanel : MonoBehaviour
{
    public List<Selectable> buttonList = new List<Selectable>();
    public int defaultButtonIndex;
    [HideInInspector]
    public GameObject fingerContainer;

    [ContextMenu("获取所有Button")]
    public void FindAllButtons()
    {
        buttonList.Clear();
        // Passing true includes inactive children, so hidden buttons still get list indexes.
        Selectable[] selectables = this.GetComponentsInChildren<Selectable>(true);
        for (int i = 0; i < selectables.Length; i++)
        {
            // Other Selectable types such as sliders are left out of the list.
            if (selectables[i] is Button || selectables[i] is Toggle)
            {
                buttonList.Add(selectables[i]);
            }
        }
    }

    public virtual void OnEnable()
    {
        if (IptvManager.Instance)
        {
            IptvManager.Instance.InitButtons(this, true);
        }
    }

    public virtual void OnDisable()
    {
        if (IptvManager.Instance)
        {
            IptvManager.Instance.outPanel(this);
        }
    }

    public virtual bool OnPressedLeft()
    {
        return false;
    }
    public virtual bool OnPressedRight()
    {
        return false;
    }
    public virtual bool OnPressedUp()
    {
        return false;
    }
    public virtual bool OnPressedDown()
    {
        return false;
    }
    public virtual bool OnPressedConfirm()
    {
        return false;
    }
    public virtual void OnHoldLeft()
    {
    }
    public virtual void OnHoldRight()
    {
    }
    public virtual void OnHoldUp()
    {
    }
    public virtual void OnHoldDown()
    {
    }
    public virtual void OnHoldConfirm()
    {
    }
    public virtual void Cancel()
    {
    }

    public bool CheckButtonEnable(int index)
    {
        // Checks run in order, so an out-of-range index returns false before the indexer can
        // throw.
        return index >= 0
                && index < buttonList.Count
                && buttonList[index] != null
                && buttonList[index].gameObject.activeInHierarchy
                && IptvManager.Instance.CheckUIComponentVisible(buttonList[index].transform.position);
    }
}
