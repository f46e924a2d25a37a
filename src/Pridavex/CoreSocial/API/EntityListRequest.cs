/*
 * Requests a paged list of ArchiveItem objects for a named PackageInfo with given PageSet options.
 * The constructor validates its inputs after the chained constructor starts the cursor at
 * LongRange.Empty. PrepareRequest sets the request name from the package name, WriteCustomData
 * binds the session and options, and LoadItems turns the response list into items.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class EntityListRequest : PagedListRequest {
    private PageSet options;

    /// <summary>
    /// These checks run after the chained constructors, so the base already holds session before a
    /// null or unnamed one is rejected.
    /// </summary>
    public EntityListRequest(PackageInfo session, UserModel user, PageSet options, IConnectionChannel channel) : this(session, user, channel) {
        if (session == null) {
            throw new ArgumentNullException(StringTable2.art(-582807146));
        }

        if (!session.HasName()) {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582807146));
        }

        if (options == null) {
            throw new ArgumentNullException(StringTable2.art(-582806510));
        }

        SetOptions(options);
    }

    protected EntityListRequest(PackageInfo session, UserModel user, IConnectionChannel channel) : base(session, user, channel) {
        // While the cursor stays Empty, the base class neither trims loaded items nor flags
        // truncation.
        SetCursor(LongRange.Empty);
    }

    public PageSet Options() {
        return options;
    }

    protected void SetOptions(PageSet value) {
        options = value;
    }

    public PageSet CurrentOptions() {
        return Options();
    }

    protected override void PrepareRequest() {
        SetName(StringTable2.art(-582783845) + Session().__nfc2816b2bacc0563f3ec3d51() + StringTable2.art(-582783873));
    }

    protected override void WriteCustomData(ICommandSession commandSession) {
        using (((IParameterBinder)commandSession).__n8dafb2a7d53b4bbfbf9d8097()) {
            ((IKeyedBinder)commandSession).BindNamed(StringTable2.art(-582807130), GetSession().__nfc2816b2bacc0563f3ec3d51());
            using (((IParameterBinder)commandSession).__n8dafb2a7d53b4bbfbf9d8097(StringTable2.art(-582806908))) {
                ((IKeyedBinder)commandSession).BindNamed(StringTable2.art(-582807034), Options().__nfc2816b2bacc0563f3ec3d51());
            }
        }
    }

    /// <summary>
    /// A null response, a null payload or a missing list key yields an empty list. Entries for
    /// which ArchiveItem.Create returns null are skipped.
    /// </summary>
    protected override IList LoadItems(ResponseMessage response) {
        List<ArchiveItem> result = new List<ArchiveItem>();
        if (response != null && response.cef() != null && response.cef().__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582783917))) {
            foreach (IValueBag entry in response.cef().__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582783917)).__nbc1cd1113cdeb30ac7da2e22()) {
                ArchiveItem item = ArchiveItem.Create(entry.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582806908)), Options(), Session(), GetSession());
                if (item != null) {
                    result.Add(item);
                }
            }
        }

        return result;
    }
}
