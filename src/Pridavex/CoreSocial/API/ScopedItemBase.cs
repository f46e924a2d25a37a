/*
 * Base for controllers that mirror the last paged request: its two inputs, bound items, covered
 * range, page size and truncation flag. OnStart copies these from a PagedListRequest observed by
 * this controller, or resets them all for any other request. Subclasses supply the item storage
 * through LoadBindings and GetBindingItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class ScopedItemBase : ControllerBase, INotifier, IDisposableState
{
    private PackageInfo _primaryInput;
    private UserModel _secondaryInput;
    private LongRange _range;
    private uint _pageSize;
    private bool _isTruncated;

    protected abstract void LoadBindings(IList value);
    protected abstract NamedObject[] GetBindingItems();

    /// <summary>
    /// The subclass override of LoadBindings runs here, before the subclass constructor body, so it
    /// must not rely on work that constructor does.
    /// </summary>
    protected ScopedItemBase(WelmeVanPlatform platform)
        : base(platform)
    {
        LoadBindings(null);
    }

    public PackageInfo PrimaryInput
    {
        get { return _primaryInput; }
    }

    protected void SetPrimaryInput(PackageInfo value)
    {
        _primaryInput = value;
    }

    public UserModel SecondaryInput
    {
        get { return _secondaryInput; }
    }

    protected void SetSecondaryInput(UserModel value)
    {
        _secondaryInput = value;
    }

    public LongRange Range
    {
        get { return _range; }
    }

    private void SetRange(LongRange value)
    {
        _range = value;
    }

    public uint PageSize
    {
        get { return _pageSize; }
    }

    private void SetPageSize(uint value)
    {
        _pageSize = value;
    }

    public bool IsTruncated
    {
        get { return _isTruncated; }
    }

    private void SetTruncated(bool value)
    {
        _isTruncated = value;
    }

    /// <summary>
    /// A null or empty input gives an empty array, and each element is cast to TItem, so a foreign
    /// element throws InvalidCastException.
    /// </summary>
    protected static TItem[] ToArrayFromList<TItem>(IList parameters) where TItem : NamedObject
    {
        if ((parameters == null) || (parameters.Count == 0))
        {
            return new TItem[0];
        }

        TItem[] items = new TItem[parameters.Count];
        int i = 0;
        foreach (TItem parameter in parameters)
        {
            items[i++] = parameter;
        }

        return items;
    }

    /// <summary>
    /// The sequence is enumerated twice, once to count and once to copy, so it must yield the same
    /// items both times.
    /// </summary>
    protected static TItem[] ToArrayFromEnumerable<TItem>(IEnumerable<TItem> items)
    {
        if (items == null)
        {
            return new TItem[0];
        }

        int count = 0;
        foreach (TItem item in items)
        {
            count++;
        }
        TItem[] parameters = new TItem[count];

        int j = 0;
        foreach (TItem item in items)
        {
            parameters[j++] = item;
        }

        return parameters;
    }

    protected override void OnStart(RequestBase request, ApiError error)
    {
        PagedListRequest pagedRequest = request as PagedListRequest;

        if (pagedRequest == null)
        {
            SetSecondaryInput(null);
            SetPrimaryInput(null);
            LoadBindings(null);
            SetRange(null);
            SetPageSize(0);
            SetTruncated(false);
            return;
        }

        if (pagedRequest.GetObserver() != this)
        {
            throw new InvalidOperationException(StringTable2.Get(-582783508));
        }

        SetSecondaryInput(pagedRequest.GetSession());
        SetPrimaryInput(pagedRequest.Session());
        // Items are bound before the range is built because the range length is read back through
        // GetBindingItems. A cursor starting at 40 with 25 bound items gives a range with start 40
        // and length 25.
        LoadBindings(pagedRequest.Items());
        SetRange(new LongRange((pagedRequest.Cursor() != null) ? pagedRequest.Cursor().Start() : 0L, (uint)GetBindingItems().Length));
        SetPageSize((uint)((pagedRequest.Cursor() != null) ? (int)pagedRequest.Cursor().Length() : 0));
        SetTruncated(pagedRequest.IsTruncated());
    }

    /// <summary>
    /// The range length and the page size both take the given size, so start 20 with size 10 gives
    /// a range of 20 and 10.
    /// </summary>
    protected void Initialize(PackageInfo primaryInput, UserModel secondaryInput, int start, uint pageSize)
    {
        SetPrimaryInput(primaryInput);
        SetSecondaryInput(secondaryInput);
        SetRange(new LongRange(start, pageSize));
        SetPageSize(pageSize);
    }
}
