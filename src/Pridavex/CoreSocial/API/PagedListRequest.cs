/*
 * Base for requests that fetch a list capped by a LongRange cursor. CheckPrerequisites requires a
 * cursor and either a filter or a session before sending. When the response arrives,
 * HandleCustomResponse asks the subclass's LoadItems for the items, trims them to the cursor
 * length, records whether it trimmed, stores them and marks the job finished.
 */
using System;
using System.Collections;

internal abstract class PagedListRequest : RequestBase {
    private LongRange cursor;
    private AuthenticatorBase filter;
    private IList items;
    private bool truncated;
    private PackageInfo session;

    /// <summary>
    /// Must return a non-null list, since its Count is read before AssignItems checks for null.
    /// </summary>
    protected abstract IList LoadItems(ResponseMessage response);

    protected PagedListRequest(PackageInfo session, UserModel user, IConnectionChannel channel) : this(session, user, (DeviceInfo)null, channel) {
    }

    protected PagedListRequest(PackageInfo session, UserModel user, DeviceInfo device, IConnectionChannel channel) : base(user, device, channel) {
        SetSession(session);
    }

    public LongRange Cursor() {
        return cursor;
    }

    public void SetCursor(LongRange value) {
        cursor = value;
    }

    public AuthenticatorBase Filter() {
        return filter;
    }

    public void SetFilter(AuthenticatorBase value) {
        filter = value;
    }

    public IList Items() {
        return items;
    }

    private void SetItems(IList value) {
        items = value;
    }

    public bool IsTruncated() {
        return truncated;
    }

    protected void SetTruncated(bool value) {
        truncated = value;
    }

    /// <summary>
    /// For example, start 0 and length 10 gives start 0 and length 11. An Empty cursor is returned
    /// unchanged.
    /// </summary>
    protected LongRange NextCursor() {
        if (Cursor() == LongRange.Empty) {
            return Cursor();
        }

        return new LongRange(Cursor().Start(), Cursor().Length() + 1u);
    }

    public PackageInfo Session() {
        return session;
    }

    private void SetSession(PackageInfo value) {
        session = value;
    }

    protected override StepResult CheckPrerequisites() {
        StepResult result = base.CheckPrerequisites();
        if (result != StepResult.Continue) {
            return result;
        }

        if (Cursor() == null) {
            throw new InvalidOperationException(StringTable2.art(-582785864));
        }

        if (Filter() == null && GetSession() == null) {
            throw new InvalidOperationException(StringTable2.art(-582785908));
        }

        return StepResult.Continue;
    }

    protected override void HandleCustomResponse(ResponseMessage response) {
        IList loaded = LoadItems(response);
        SetTruncated(false);
        // With a cursor length of 10 and 11 loaded items, truncated becomes true and the last item
        // is removed, leaving 10. Trimming must come before AssignItems, which throws on lists
        // longer than the cursor.
        if (loaded.Count > (long)Cursor().Length() && Cursor() != LongRange.Empty) {
            SetTruncated(true);
            while (loaded.Count > 0 && loaded.Count > (long)Cursor().Length()) {
                loaded.RemoveAt(loaded.Count - 1);
            }
        }

        AssignItems(loaded);
        OnResponseProcessed(response);
        // Runs after OnResponseProcessed, so subclass handling completes before the job is marked
        // successful.
        bmu(JobState.FinishedWithSuccess);
    }

    protected void AssignItems(IList list) {
        if (list == null) {
            throw new ArgumentNullException(StringTable2.art(-582797742));
        }

        // An Empty cursor allows any count; otherwise the list may not exceed the cursor length.
        if (list.Count > (long)Cursor().Length() && Cursor() != LongRange.Empty) {
            throw new ArgumentException(StringTable2.art(-582785942), StringTable2.art(-582797742));
        }

        SetItems(list);
    }

    protected virtual void OnResponseProcessed(ResponseMessage response) {
    }
}
