/*
 * Tracks a current archive item and moves it to another revision by id, then applies the move
 * through the user service. Each public navigation method locates the item by record id and shifts
 * its position with Advance or Clamp unless the item is complete. It then starts an operation
 * whose OnMoved callback stores the item as current and calls ApplyUpdate, and returns the shifted
 * item at once. OnStart refreshes the current record from an ItemTask, Save queues a new ItemTask
 * for modified items, and record-changed handlers run after each successful operation.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TextCursor : ControllerBase, INotifier, IRecordStore
{
    private EventHandler<ContextArgs<IRecordStore>> recordChanged;
    private ArchiveItem currentRecord;

    public TextCursor(WelmeVanPlatform platform)
        : base(platform)
    {
    }

    /// <summary>
    /// Both handler methods are synchronized and lock on this instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddRecordChangedHandler(EventHandler<ContextArgs<IRecordStore>> handler)
    {
        this.recordChanged = (EventHandler<ContextArgs<IRecordStore>>) Delegate.Combine(this.recordChanged, handler);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveRecordChangedHandler(EventHandler<ContextArgs<IRecordStore>> handler)
    {
        this.recordChanged = (EventHandler<ContextArgs<IRecordStore>>) Delegate.Remove(this.recordChanged, handler);
    }

    public ArchiveItem ReadRecord()
    {
        return this.currentRecord;
    }
    
    private void SetCurrentRecord(ArchiveItem record)
    {
        this.currentRecord = record;
    }
    
    protected override void OnStart(RequestBase request, ApiError error)
    {
        if (request != null)
        {
            // Any non-null request reaching here must be an ItemTask, or the cast throws
            // InvalidCastException.
            ItemTask task = (ItemTask) request;
            this.SetCurrentRecord(task.GetTarget());
            // The update is applied only when the session's cho() is true and the task carried a
            // record.
            if (request.GetSession().cho() && this.ReadRecord() != null)
            {
                EntryCollection entries = this.Cancel().GetUserService();
                LocalizedAsset asset = this.Cancel().GetSession().czo();
                bool merge = false;
                ArchiveItem[] items = new ArchiveItem[] { this.ReadRecord() };
                entries.ApplyUpdate(asset, merge, items);
            }
        }
        else
        {
            this.SetCurrentRecord((ArchiveItem) null);
        }
    }
    
    protected override void OnSucceeded(ContextArgs<INotifier> args)
    {
        base.OnSucceeded(args);
        // Record-changed handlers run only after the base success handling completes.
        this.Raise<IRecordStore>(this.recordChanged);
    }
    
    public ArchiveItem Locate(string id)
    {
        return this.Cancel().GetUserService().FindEntry(id);
    }
    
    public ArchiveItem StepForward(ArchiveItem item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582806908));
        }
        return this.FindRecord(item.Record().__nfc2816b2bacc0563f3ec3d51());
    }
    
    public ArchiveItem FindRecord(string id)
    {
        return this.Move(id, 1U, new TextCursor.PositionShifter(this.Advance));
    }

    private void Advance(ref ArchiveItem item, uint step)
    {
        // Steps the revision forward and caps it at clc(). With revision 3 and clc() 10, a step of
        // 1 gives 4, while revision 10 stays 10.
        item = new ArchiveItem(item, item.Revision() + step > item.Record().clc() ? item.Record().clc() : item.Revision() + step);
    }
    
    /// <summary>
    /// Throws for an empty id, a null shifter or an unknown id. The returned item is already
    /// shifted, but the current record changes only when OnMoved runs.
    /// </summary>
    private ArchiveItem Move(string id, uint position, TextCursor.PositionShifter shifter)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentNullException(StringTable2.art(-582808705));
        }
        if (shifter == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582784104));
        }
        ArchiveItem item = this.Locate(id);
        if (item == null)
        {
            throw new ArgumentException(StringTable2.art(-582784148), StringTable2.art(-582808705));
        }
        // Complete items keep their position but still start the operation.
        if (!item.IsComplete())
        {
            shifter(ref item, position);
        }
        this.Start(new OperationCallback(this.OnMoved), (object) item);
        return item;
    }
    
    private void OnMoved(object sender, RequestBase request, object state)
    {
        // The state passed to Start is the shifted item from Move.
        this.SetCurrentRecord((ArchiveItem) state);
        EntryCollection entries = this.Cancel().GetUserService();
        LocalizedAsset asset = this.Cancel().GetSession().czo();
        bool merge = false;
        ArchiveItem[] items = new ArchiveItem[] { this.ReadRecord() };
        entries.ApplyUpdate(asset, merge, items);
    }
    
    public ArchiveItem ReadRecordAt(ArchiveItem item, uint position)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582806908));
        }
        return this.ReadRecordAt(item.Record().__nfc2816b2bacc0563f3ec3d51(), position);
    }
    
    public ArchiveItem ReadRecordAt(string id, uint position)
    {
        return this.Move(id, position, new TextCursor.PositionShifter(this.Clamp));
    }
    
    private void Clamp(ref ArchiveItem item, uint position)
    {
        // Clamps the position into the range akp() to clc(), testing the upper bound first. With
        // akp() 1 and clc() 10, 0 gives 1, 5 stays 5 and 2147483647 gives 10.
        item = new ArchiveItem(item, position > item.Record().clc() ? item.Record().clc() : (position < item.Record().akp() ? item.Record().akp() : position));
    }
    
    /// <summary>
    /// Goes through OpenRecord with the item's id, which clamps position 0 up to akp().
    /// </summary>
    public ArchiveItem FindRecord(ArchiveItem item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582806908));
        }
        return this.OpenRecord(item.Record().__nfc2816b2bacc0563f3ec3d51());
    }
    
    public ArchiveItem OpenRecord(string id)
    {
        return this.Move(id, 0U, new TextCursor.PositionShifter(this.Clamp));
    }
    
    /// <summary>
    /// Goes through CreateRecord, which clamps the largest int position down to clc().
    /// </summary>
    public ArchiveItem OpenRecord(ArchiveItem item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582806908));
        }
        return this.CreateRecord(item.Record().__nfc2816b2bacc0563f3ec3d51());
    }
    
    public ArchiveItem CreateRecord(string id)
    {
        return this.Move(id, 2147483647U, new TextCursor.PositionShifter(this.Clamp));
    }
    
    public void Save(ArchiveItem item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582806908));
        }
        this.Save(item.Record().__nfc2816b2bacc0563f3ec3d51());
    }
    
    public void Save(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentNullException(StringTable2.art(-582808705));
        }
        ArchiveItem item = this.Locate(id);
        if (item == null)
        {
            throw new ArgumentException(StringTable2.art(-582784163), StringTable2.art(-582808705));
        }
        // Only items that are found and marked modified can be saved; either failure raises an
        // ArgumentException naming the id.
        if (!item.IsModified())
        {
            throw new ArgumentException(StringTable2.art(-582784234), StringTable2.art(-582808705));
        }
        // Builds the task from the request context, the session's czu() value, the item and the
        // connection, and hands it to CancelOperation.
        ItemTask task = new ItemTask(this.Cancel().GetRequestContext(), this.Cancel().GetSession().czu(), item, this.Cancel().GetConnection());
        this.CancelOperation(task);
    }
    
    /// <summary>
    /// Takes the item by reference so a shifter can replace it with a new ArchiveItem at the
    /// adjusted position.
    /// </summary>
    private delegate void PositionShifter(ref ArchiveItem item, uint value);
}
