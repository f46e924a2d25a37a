/*
 * Applies order once on Start, or again from the context menu. With isUI set, it uses a Canvas on
 * this object, adding one if missing; otherwise it writes order to every Renderer on this object
 * and its children.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    void Start()
    {
        setDepth();
    }

    void setDepth()
    {
        if (isUI)
        {
            Canvas can = gameObject.GetComponent<Canvas>();
            if (can == null)
            {
                can = gameObject.AddComponent<Canvas>();
            }
            // Without overrideSorting, the canvas keeps its parent's order, and sortingOrder has
            // no effect.
            can.overrideSorting = true;
            can.sortingOrder = order;
        }
        else
        {
            
            Renderer[] list = gameObject.GetComponentsInChildren<Renderer>();
            foreach (Renderer ren in list)
                ren.sortingOrder = order;
        }
    }
    [ContextMenu("刷新")]
    void set()
    {
        setDepth();
    }

}
