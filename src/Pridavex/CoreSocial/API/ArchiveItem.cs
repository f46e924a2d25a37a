/*
 * Tracks one user's progress against a RankEntry: a revision bounded by the record, a completion
 * timestamp and a modified flag. Instances come from Create, which checks a stored value bag
 * against the expected page set, package and user. They can also come from the two copy
 * constructors, one of which moves to a new revision while the other overlays stored values.
 * UpdateRevision stamps the current time and sets the modified flag, and it does so only on the
 * step from incomplete to complete. WriteState binds this state into a session scope, and Read
 * restores revision, timestamp and flag from the same keys.
 */
using System;

internal sealed class ArchiveItem : NamedObject, IDescribable
{
    private bool modified;
    private RankEntry record;
    private DateTime timestamp;
    private uint revision;

    /// <summary>
    /// The name comes from the bag's name key when a bag is given. The record must be set before
    /// Read runs, because Read falls back to the record's lower bound when the revision is missing.
    /// </summary>
    private ArchiveItem(RankEntry record, IValueBag values) : base((values != null) ? values.Get(StringTable2.Get(-582797173), (string) null).Value() : null)
    {
        if (record == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582806856));
        }
        this.SetRecord(record);
        this.modified = false;
        if (values != null)
        {
            this.Read(values);
        }
    }

    /// <summary>
    /// With no bag, revision and timestamp keep their field defaults (0 and DateTime.MinValue), and
    /// the item has no name.
    /// </summary>
    internal ArchiveItem(RankEntry record) : this(record, null)
    {
    }

    /// <summary>
    /// Builds a successor of source at a new revision and keeps source's name. If source was
    /// already complete, its completion time replaces the current time that UpdateRevision set.
    /// Otherwise an item that completes here keeps the current time.
    /// </summary>
    internal ArchiveItem(ArchiveItem source, uint revision) : base((source != null) ? source.GetName() : null)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582806908));
        }
        this.SetRecord(source.Record());
        // MinValue marks "no time"; WriteState skips it.
        this.SetTimestamp(DateTime.MinValue);
        this.modified = false;
        // Starting from the lower bound rather than from source's revision means UpdateRevision's
        // no-decrease check compares against the bound, not against source.
        this.SetRevision(source.Record().GetLowerBound());
        this.UpdateRevision(revision);
        if (this.IsComplete() && source.IsComplete())
        {
            this.SetTimestamp(source.Timestamp());
        }
    }

    /// <summary>
    /// Copies source through IsModified, so the flag arrives false whenever source has a name.
    /// Values in the bag then override revision, timestamp and flag.
    /// </summary>
    internal ArchiveItem(ArchiveItem source, IValueBag values) : base((source != null) ? source.GetName() : null)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582806908));
        }
        this.SetRecord(source.Record());
        this.SetTimestamp(source.Timestamp());
        this.modified = source.IsModified();
        this.SetRevision(source.Revision());
        if (values != null)
        {
            this.Read(values);
        }
    }

    public RankEntry Record()
    {
        return this.record;
    }

    private void SetRecord(RankEntry value)
    {
        this.record = value;
    }

    public DateTime Timestamp()
    {
        return this.timestamp;
    }

    private void SetTimestamp(DateTime value)
    {
        this.timestamp = value;
    }

    /// <summary>
    /// Reports the flag only for items without a name; once named, an item counts as unmodified.
    /// </summary>
    public bool IsModified()
    {
        return this.modified && !this.HasName();
    }

    /// <summary>
    /// True once the revision has moved off the record's lower bound, whether or not the item is
    /// complete.
    /// </summary>
    internal bool HasChanged()
    {
        return this.Revision() != this.Record().GetLowerBound();
    }

    public uint Revision()
    {
        return this.revision;
    }

    private void SetRevision(uint value)
    {
        this.revision = value;
    }

    public double Progress()
    {
        return this.Record().GetProgressPercent(this.Revision());
    }

    public bool IsComplete()
    {
        return this.Record().ReachedUpperBound(this.Revision());
    }

    /// <summary>
    /// Before completion the record's description stands in for the resource path.
    /// </summary>
    public string ResolvedPath()
    {
        if (!this.IsComplete())
        {
            return this.Record().GetDescription();
        }
        return this.Record().GetResourcePath();
    }

    /// <summary>
    /// Before completion the record's category stands in for the display name.
    /// </summary>
    public string ResolvedName()
    {
        if (!this.IsComplete())
        {
            return this.Record().GetCategory();
        }
        return this.Record().GetDisplayName();
    }

    /// <summary>
    /// Rejects values outside the record's bounds and any decrease; an equal value is accepted and
    /// changes nothing. Completion is sampled before and after the assignment, so flag and time are
    /// set only on the transition. For example, moving up to the upper bound from below sets them,
    /// and a second call at the upper bound does not.
    /// </summary>
    private void UpdateRevision(uint value)
    {
        if (!this.Record().IsWithinBounds(value))
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582801797));
        }
        if (value < this.Revision())
        {
            throw new ArgumentException(StringTable2.Get(-582806886), StringTable2.Get(-582801797));
        }
        bool wasComplete = this.IsComplete();
        this.SetRevision(value);
        if (!wasComplete && this.IsComplete())
        {
            this.modified = true;
            this.SetTimestamp(DateTime.Now);
        }
    }

    internal override void WriteFields(ICommandSession session)
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// A user without a name is rejected. Name and raw modified flag are written only when
    /// includeIdentity is set, and the user name only when a user is given.
    /// </summary>
    internal void WriteState(ICommandSession session, UserModel user, bool includeIdentity)
    {
        if ((user != null) && !user.HasName())
        {
            throw new ArgumentException(StringTable2.Get(-582806948), StringTable2.Get(-582795436));
        }
        using (((IParameterBinder) session).Bind())
        {
            if (includeIdentity)
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582797173), this.GetName());
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582806989), this.modified);
            }
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582807034), this.Record().GetOwner().GetName());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582807009), this.Record().GetName());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582807045), this.Record().GetTypeTag());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582807091), this.Revision());
            if (user != null)
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582807130), user.GetName());
            }
            // MinValue and MaxValue both mean "unset", so only a real time is written.
            if ((this.Timestamp() != DateTime.MinValue) && (this.Timestamp() != DateTime.MaxValue))
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582807120), ClientDefaults.FormatTimestamp(this.Timestamp()));
            }
        }
    }

    internal override void Write(ICommandSession session)
    {
        this.WriteState(session, null, true);
    }

    /// <summary>
    /// Missing keys fall back to the record's lower bound, MinValue and false, so the record must
    /// already be set.
    /// </summary>
    internal override void Read(IValueBag values)
    {
        this.SetRevision(values.Get(StringTable2.Get(-582807091), this.Record().GetLowerBound()).Value());
        this.SetTimestamp(values.Get(StringTable2.Get(-582807120), DateTime.MinValue).Value());
        this.modified = values.Get(StringTable2.Get(-582806989), false).Value();
    }

    /// <summary>
    /// Returns null rather than throwing when the bag does not fit the call. That covers a
    /// different page set, package or user (compared ignoring case, where a missing name never
    /// matches), an unknown page, or a type tag that differs from the page's. A null pages, package
    /// or user throws.
    /// </summary>
    internal static ArchiveItem Create(IValueBag values, PageSet pages, PackageInfo package, UserModel user)
    {
        if (pages == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807162));
        }
        if (package == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807146));
        }
        if (user == null)
        {
            throw new ArgumentException(StringTable2.Get(-582795436));
        }
        string pagesName = values.Get(StringTable2.Get(-582807034), (string) null).Value();
        string userName = values.Get(StringTable2.Get(-582807130), (string) null).Value();
        string packageName = values.Get(StringTable2.Get(-582807139), (string) null).Value();
        if (!pages.NameEquals(pagesName))
        {
            return null;
        }
        if (!package.NameEquals(packageName))
        {
            return null;
        }
        if (!user.NameEquals(userName))
        {
            return null;
        }
        RankEntry entry = pages.GetPageByName(values.Get(StringTable2.Get(-582807009)).Value());
        if (entry == null)
        {
            return null;
        }
        string typeTag = values.Get(StringTable2.Get(-582807045), (string) null).Value();
        // A missing tag rejects the bag; otherwise the comparison ignores case.
        if ((typeTag == null) || (string.Compare(typeTag, entry.GetTypeTag(), StringComparison.InvariantCultureIgnoreCase) != 0))
        {
            return null;
        }
        return new ArchiveItem(entry, values);
    }

    string IDescribable.GetName()
    {
        return this.GetName();
    }

    string IDescribable.GetTypeName()
    {
        return StringTable2.Get(-582806908);
    }

    bool IDescribable.IsAvailable()
    {
        return true;
    }
}
