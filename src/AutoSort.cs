/*
 * Lays out the direct children of this object in a single row or column with a fixed step. Awake
 * records each child, measures its largest descendant size, and picks an anchor from the child
 * furthest back along the chosen direction. It then sorts the children by their starting
 * positions. Each time the component is enabled, the active children are placed one step apart
 * from that anchor, in the order fixed in Awake. Unity runs Awake before the first OnEnable, so
 * the list is filled before the first layout.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 自动排序
/// </summary>
public class AutoSort : MonoBehaviour
{
    /// <summary>
    /// One entry per direct child, filled and sorted only in Awake; children added later are not
    /// included.
    /// </summary>
    private List<SortItem> sorts = new List<SortItem>();
    /// <summary>
    /// Fixed distance in local units between neighbouring active children; the measured width and
    /// height play no part in it.
    /// </summary>
    public int itemSize = 160;
    private Vector3 anchorPos = Vector3.zero;

    /// <summary>
    /// 依次设置 最小的最先插入
    /// </summary>
    public SortDirect direct = SortDirect.BottomToTop;

    void Awake()
    {
        // Seed the anchor with a sentinel on the sorting axis so the first child always replaces
        // it, e.g. BottomToTop starts at y = 9999 and any child with y below that wins. With no
        // children, or all children at or beyond 9999, the anchor stays at the sentinel.
        switch (direct)
        {
            case SortDirect.BottomToTop:
                anchorPos.y = 9999;
                break;
            case SortDirect.LeftToRight:
                anchorPos.x = 9999;
                break;
            case SortDirect.RightToLeft:
                anchorPos.x = -9999;
                break;
            case SortDirect.TopToBottm:
                anchorPos.y = -9999;
                break;
        }
        //获取所有子节点
        foreach (Transform item in transform)
        {
            SortItem si = new SortItem();
            si.obj = item.gameObject;
            si.dirct = direct;
            //计算子节点大小
            CalcSize(item, ref si.width, ref si.height);
            //计算第一个节点位置
            switch (direct)
            {
                // The anchor takes the whole localPosition of the extreme child, so its other two
                // coordinates also come from that child. Extreme means lowest y, lowest x, highest
                // x or highest y, matching the four directions.
                case SortDirect.BottomToTop:
                    if (item.localPosition.y < anchorPos.y)
                    {
                        anchorPos = item.localPosition;
                    }
                    break;
                case SortDirect.LeftToRight:
                    if (item.localPosition.x < anchorPos.x)
                    {
                        anchorPos = item.localPosition;
                    }
                    break;
                case SortDirect.RightToLeft:
                    if (item.localPosition.x > anchorPos.x)
                    {
                        anchorPos = item.localPosition;
                    }
                    break;
                case SortDirect.TopToBottm:
                    if (item.localPosition.y > anchorPos.y)
                    {
                        anchorPos = item.localPosition;
                    }
                    break;
            }
            sorts.Add(si);
        }

        // Uses SortItem.CompareTo on the children's current positions, so list order mirrors the
        // layout as it was authored.
        sorts.Sort();
    }

    /// <summary>
    /// 计算子节点最大的大小
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    private void CalcSize(Transform tran, ref float width, ref float height)
    {
        // Recurses through every descendant and keeps the largest sizeDelta on each axis, starting
        // from the fields' default 0; e.g. descendants sized (100,40) and (60,80) give width 100,
        // height 80.
        foreach (RectTransform item in tran)
        {
            if (item != null)
            {
                width = Mathf.Max(width, item.sizeDelta.x);
                height = Mathf.Max(height, item.sizeDelta.y);
            }
            if (item.childCount > 0)
            {
                CalcSize(item, ref width, ref height);
            }
        }

    }

    public void OnEnable()
    {
        // Re-runs the layout each time the object is enabled, so children toggled active while it
        // was disabled close or fill gaps.
        Sort();
    }

    public void Sort()
    {
        //位置排序
        Flush();
        GOPositionAdaption();
    }

    private void Flush()
    {

    }

    private void GOPositionAdaption()
    {
        int idx = 0;
        for (int i = 0; i < sorts.Count; i++)
        {
            var item = sorts[i];
            // Inactive children are skipped without taking a slot, so idx counts only active ones
            // and leaves no gaps.
            if (item.obj.activeSelf)
            {
                switch (direct)
                {
                    case SortDirect.TopToBottm:
                        // Reads direct on every call, whereas the anchor and order were derived
                        // from direct as it was in Awake. Example for BottomToTop, itemSize 160,
                        // anchor y -200: the active children land at y -200, -40 and 120.
                        item.obj.transform.localPosition = anchorPos - itemSize * Vector3.up * idx;
                        break;
                    case SortDirect.RightToLeft:
                        item.obj.transform.localPosition = anchorPos - itemSize * Vector3.right * idx;
                        break;
                    case SortDirect.LeftToRight:
                        item.obj.transform.localPosition = anchorPos + itemSize * Vector3.right * idx;
                        break;
                    case SortDirect.BottomToTop:
                        item.obj.transform.localPosition = anchorPos + itemSize * Vector3.up * idx;
                        break;
                }
                idx++;
            }
        }
    }
}

public class SortItem : IComparable<SortItem>
{
    public int index;
    public GameObject obj;
    public float height;
    public float width;
    public SortDirect dirct;

    #region IComparable Members

    /// <summary>
    /// Orders two items by their live local positions along the item's own direction: -1 when this
    /// one comes first, 1 when it comes later, 0 on a tie. Ties keep no guaranteed order under
    /// List.Sort.
    /// </summary>
    public int CompareTo(SortItem item)
    {
        switch (dirct)
        {
            case SortDirect.BottomToTop:
                if (this.obj.transform.localPosition.y < item.obj.transform.localPosition.y)
                {
                    return -1;
                }
                return this.obj.transform.localPosition.y > item.obj.transform.localPosition.y ? 1 : 0;
            case SortDirect.TopToBottm:
                if (this.obj.transform.localPosition.y > item.obj.transform.localPosition.y)
                {
                    return -1;
                }
                return this.obj.transform.localPosition.y < item.obj.transform.localPosition.y ? 1 : 0;
            case SortDirect.LeftToRight:
                if (this.obj.transform.localPosition.x < item.obj.transform.localPosition.x)
                {
                    return -1;
                }
                return this.obj.transform.localPosition.x > item.obj.transform.localPosition.x ? 1 : 0;
            case SortDirect.RightToLeft:
                if (this.obj.transform.localPosition.x > item.obj.transform.localPosition.x)
                {
                    return -1;
                }
                return this.obj.transform.localPosition.x < item.obj.transform.localPosition.x ? 1 : 0;
            // Any other direction value treats all items as equal.
            default:
                return 0;
        }
    }

    #endregion IComparable Members
}
