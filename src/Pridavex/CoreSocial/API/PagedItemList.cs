/*
 * A paged request for one package's media segments. It writes the page index, the session name and
 * an optional filter, and it finishes early when the cursor shows nothing to fetch. Loaded items
 * are numbered one after another from the cursor start, and a stored last entry is spliced in at
 * the position its SourceId names.
 */
using System;

internal sealed class PagedItemList : PagedListRequest
{

    public PagedItemList(PackageInfo package, UserModel user, uint pageIndex, IConnectionChannel channel)
        : base(package, user, channel)
    {
        // A package with no name is rejected with the same ArgumentNullException as a null
        // package.
        if (package == null || !package.HasName())
        {
            throw new ArgumentNullException(StringTable2.Get(-582807146));
        }
        SetPageIndex(pageIndex);
    }

    private uint pageIndex;
    public uint GetPageIndex()
    {
        return pageIndex;
    }

    private void SetPageIndex(uint value)
    {
        this.pageIndex = value;
    }

    private MediaSegment lastEntry;
    public MediaSegment GetLastEntry()
    {
        return this.lastEntry;
    }

    public void SetLastEntry(MediaSegment value)
    {
        this.lastEntry = value;
    }

    protected override StepResult CheckPrerequisites()
    {
        // When both ends of the cursor are negative, the request succeeds at once with no items
        // and a cursor reset to 0 through Length, and no data is sent.
        if (Cursor() != null && Cursor().Begin() < 0 && Cursor().End() < 0)
        {
            SetCursor(new LongRange(0, Cursor().Length()));
            AssignItems(new MediaSegment[0]);
            return StepResult.FinishWithSuccess;
        }
        return base.CheckPrerequisites();
    }

    protected override void WriteCustomData(ICommandSession value)
    {
        using (value.Bind())
        {
            WriteHeader(value, NextCursor());
            value.BindNamed(StringTable2.Get(-582808991), GetPageIndex());
            if (GetSession() != null && GetSession().HasName())
            {
                value.BindNamed(StringTable2.Get(-582807130), GetSession().GetName());
            }
            if (Filter() != null)
            {
                value.UnbindNamed(StringTable2.Get(-582785206));
                // The filter writes itself using the executor's auto-reconnect setting.
                Filter().WriteTo(value, GetExecutor().GetAutoReconnect());
            }
        }
    }

    protected override void PrepareRequest()
    {
        // The request name wraps the session name between two looked-up strings.
        SetName(StringTable2.Get(-582783845) + Session().GetName() + StringTable2.Get(-582788397));
    }

    protected override System.Collections.IList LoadItems(ResponseMessage value)
    {
        System.Collections.Generic.List<MediaSegment> list = new System.Collections.Generic.List<MediaSegment>();
        // Items are read only when the body exists and its IsNull() returns true, and otherwise
        // the list stays empty.
        if (value.GetBody() != null && value.GetBody().IsNull())
        {
            // Numbering starts at the cursor start. If the last entry already owns that id, the
            // start steps back one so the first item lands on that id and the check below can
            // splice the entry in.
            ulong num = (ulong)Cursor().Start();
            if (GetLastEntry() != null && GetLastEntry().SourceId() != 0 && num == GetLastEntry().SourceId())
            {
                num--;
            }
            foreach (IValueBag current in value.GetBody().Get(StringTable2.Get(-582788387)).Items())
            {
                // num is raised before each item, so with a start of 5 the items get 6, 7 and so
                // on.
                MediaSegment item = new MediaSegment(current.Get(StringTable2.Get(-582805689)), GetSession(), num += 1uL);
                // When an item lands on the last entry's id but has a different name, the last
                // entry keeps that slot and the item is renumbered one higher. With a start of 5
                // and a last entry of id 5, the first item gets 5, the entry is inserted, and the
                // item becomes 6.
                if (GetLastEntry() != null && GetLastEntry().SourceId() == num && !item.NameEquals(GetLastEntry().GetName()))
                {
                    list.Add(GetLastEntry());
                    list.Add(new MediaSegment(item, GetSession(), num += 1uL));
                }
                else
                {
                    list.Add(item);
                }
            }
            // After two items numbered 1 and 2, num becomes 3, so a last entry with id 3 is added
            // at the end.
            num += 1uL;
            if (GetLastEntry() != null && GetLastEntry().SourceId() == num)
            {
                list.Add(GetLastEntry());
            }
        }
        return list;
    }
}
