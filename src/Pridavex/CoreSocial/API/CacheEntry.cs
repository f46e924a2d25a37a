/*
 * Holds a two-party record: a primary user and an optional secondary user, each with an optional
 * media segment, plus revisions, payloads, an owner package or owner name, a state and four
 * timestamps. An entry is built from a value bag, from explicit arguments, or as a copy of another
 * entry with some users, links or state replaced; DeriveSecondary and DeriveLinked work this way.
 * ReadFrom and WriteDetails map the fields to and from keyed data, and both treat uint.MaxValue as
 * an unset primary revision. ResolveCurrent and ResolveOther pick participants by the stored
 * current-user id, and AdjustPayload changes an amount based on the state and on who is involved.
 */
using System;

internal sealed class CacheEntry : OptionsNode, IDescribable
{
	/// <summary>
	/// Fallback name that ResolvedName uses only when no owner package is set.
	/// </summary>
	private string ownerName;

	private UserModel primary;

	private UserModel secondary;

	private MediaSegment primaryLink;

	private MediaSegment secondaryLink;

	/// <summary>
	/// uint.MaxValue means unset: WriteDetails skips it and ReadFrom defaults to it.
	/// </summary>
	private uint primaryRevision;

	private uint secondaryRevision;

	private Money primaryPayload;

	private Money secondaryPayload;

	private PackageInfo owner;

	private EntryState state;

	/// <summary>
	/// Matched by name against the primary first, then the secondary, to find the current
	/// participant.
	/// </summary>
	private string currentUserId;

	private DateTime createdAt;

	private DateTime expiresAt;

	private DateTime updatedAt;

	private DateTime validatedAt;

	/// <summary>
	/// Builds the entry from a record, then lets a supplied user replace whichever stored
	/// participant it matches by name.
	/// </summary>
	internal CacheEntry(IValueBag record, PackageInfo package, UserModel user) : base(record)
	{
		if (package == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582807146));
		}
		if (user != null)
		{
			// The user takes the primary slot when none is set or the names match. Any existing
			// primary link is rebuilt against the new user so it stays tied to that user.
			if (this.Primary() == null || this.Primary().NameEquals(user.GetIdentifier()))
			{
				this.SetPrimary(user);
				if (this.PrimaryLink() != null)
				{
					this.SetPrimaryLink(new MediaSegment(this.PrimaryLink(), user, 0uL));
				}
			}
			// Checked separately from the primary branch, so a user whose name matches both
			// participants replaces both.
			if (this.Secondary() != null && this.Secondary().NameEquals(user.GetIdentifier()))
			{
				this.SetSecondary(user);
				if (this.SecondaryLink() != null)
				{
					this.SetSecondaryLink(new MediaSegment(this.SecondaryLink(), user, 0uL));
				}
			}
		}
		// The package becomes the owner only when its name matches the resolved owner name.
		// Otherwise the owner is cleared and ResolvedName falls back to the stored name.
		if (package.NameEquals(this.ResolvedName()))
		{
			this.SetOwner(package);
		}
		else
		{
			this.SetOwner(null);
		}
	}

	/// <summary>
	/// A null package gives a null owner name, which the chained constructor rejects with
	/// ArgumentNullException before SetOwner runs.
	/// </summary>
	internal CacheEntry(string identifier, PackageInfo package, uint primaryRevision, uint secondaryRevision, UserModel primary, UserModel secondary, Money payload, MediaSegment link, StructuredData options) : this(identifier, (package != null) ? package.GetIdentifier() : null, primaryRevision, secondaryRevision, primary, secondary, payload, link, options)
	{
		this.SetOwner(package);
	}

	/// <summary>
	/// Requires a non-null owner name, a non-null primary and a non-default payload. A link, if
	/// given, must have the primary object itself as its track.
	/// </summary>
	internal CacheEntry(string identifier, string ownerName, uint primaryRevision, uint secondaryRevision, UserModel primary, UserModel secondary, Money payload, MediaSegment link, StructuredData options) : base(identifier)
	{
		if (ownerName == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582801632));
		}
		if (primary == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582808744));
		}
		if (payload == default(Money))
		{
			throw new ArgumentNullException(StringTable2.Get(-582808792));
		}
		if (link != null && link.Track() != primary)
		{
			throw new ArgumentOutOfRangeException(StringTable2.Get(-582805689));
		}
		// A new entry starts Open, with CreatedAt and UpdatedAt equal, ExpiresAt at
		// DateTime.MaxValue and ValidatedAt at DateTime.MinValue.
		this.SetState(EntryState.Open);
		this.SetOwnerName(ownerName);
		this.SetPrimaryPayload(payload);
		this.SetPrimary(primary);
		this.SetSecondary(secondary);
		this.SetCreatedAt(DateTime.Now);
		this.SetUpdatedAt(this.CreatedAt());
		this.SetExpiresAt(DateTime.MaxValue);
		this.SetValidatedAt(DateTime.MinValue);
		this.SetOptions(options);
		// With a link, both revision arguments are ignored: the primary revision comes from the
		// link's StartIndex and the secondary from its ItemCount.
		if (link != null)
		{
			this.SetPrimaryLink(new MediaSegment(link, primary, 0uL));
			this.SetSecondaryRevision(link.ItemCount());
			this.SetPrimaryRevision(link.StartIndex());
		}
		else
		{
			this.SetSecondaryRevision(secondaryRevision);
			this.SetPrimaryRevision(primaryRevision);
		}
	}

	/// <summary>
	/// Copies every field, and the copy holds the same user and segment objects as the source. The
	/// owner name is taken from ResolvedName, so it becomes the owner's identifier when an owner is
	/// set.
	/// </summary>
	internal CacheEntry(CacheEntry source) : base(source.GetIdentifier())
	{
		this.SetPrimary(source.Primary());
		this.SetPrimaryLink(source.PrimaryLink());
		this.SetSecondary(source.Secondary());
		this.SetSecondaryLink(source.SecondaryLink());
		this.SetCurrentUserId(source.CurrentUserId());
		this.SetPrimaryRevision(source.PrimaryRevision());
		this.SetSecondaryRevision(source.SecondaryRevision());
		this.SetPrimaryPayload(source.PrimaryPayload());
		this.SetSecondaryPayload(source.SecondaryPayload());
		this.SetOwner(source.Owner());
		this.SetOwnerName(source.ResolvedName());
		this.SetState(source.State());
		this.SetCreatedAt(source.CreatedAt());
		this.SetExpiresAt(source.ExpiresAt());
		this.SetUpdatedAt(source.UpdatedAt());
		this.SetValidatedAt(source.ValidatedAt());
		this.SetOptions(source.Options());
	}

	internal CacheEntry(CacheEntry source, UserModel primary, MediaSegment primaryLink, UserModel secondary, MediaSegment secondaryLink) : this(source)
	{
		// Both revisions come from primaryLink when it is given, the secondary one included;
		// secondaryLink never affects them.
		this.SetPrimaryRevision((primaryLink != null) ? primaryLink.StartIndex() : source.PrimaryRevision());
		this.SetSecondaryRevision((primaryLink != null) ? primaryLink.ItemCount() : source.SecondaryRevision());
		// A replacement user gets a rebuilt link: the supplied link if there is one, otherwise the
		// copied one, wrapped in a new segment for that user. Without a replacement user, a
		// supplied link is not stored.
		if (primary != null)
		{
			this.SetPrimary(primary);
			if (primaryLink != null || this.PrimaryLink() != null)
			{
				this.SetPrimaryLink(new MediaSegment((primaryLink != null) ? primaryLink : this.PrimaryLink(), primary, 0uL));
			}
		}
		if (secondary != null)
		{
			this.SetSecondary(secondary);
			if (secondaryLink != null || this.SecondaryLink() != null)
			{
				this.SetSecondaryLink(new MediaSegment((secondaryLink != null) ? secondaryLink : this.SecondaryLink(), secondary, 0uL));
			}
		}
	}

	public UserModel Primary()
	{
		return this.primary;
	}

	private void SetPrimary(UserModel value)
	{
		this.primary = value;
	}

	public UserModel Secondary()
	{
		return this.secondary;
	}

	private void SetSecondary(UserModel value)
	{
		this.secondary = value;
	}

	public MediaSegment PrimaryLink()
	{
		return this.primaryLink;
	}

	private void SetPrimaryLink(MediaSegment value)
	{
		this.primaryLink = value;
	}

	public MediaSegment SecondaryLink()
	{
		return this.secondaryLink;
	}

	private void SetSecondaryLink(MediaSegment value)
	{
		this.secondaryLink = value;
	}

	public uint PrimaryRevision()
	{
		return this.primaryRevision;
	}

	private void SetPrimaryRevision(uint value)
	{
		this.primaryRevision = value;
	}

	public uint SecondaryRevision()
	{
		return this.secondaryRevision;
	}

	private void SetSecondaryRevision(uint value)
	{
		this.secondaryRevision = value;
	}

	public Money PrimaryPayload()
	{
		return this.primaryPayload;
	}

	private void SetPrimaryPayload(Money value)
	{
		this.primaryPayload = value;
	}

	public Money SecondaryPayload()
	{
		return this.secondaryPayload;
	}

	private void SetSecondaryPayload(Money value)
	{
		this.secondaryPayload = value;
	}

	public PackageInfo Owner()
	{
		return this.owner;
	}

	private void SetOwner(PackageInfo value)
	{
		this.owner = value;
	}

	/// <summary>
	/// The owner's identifier takes precedence over the stored name.
	/// </summary>
	internal string ResolvedName()
	{
		if (this.Owner() != null)
		{
			return this.Owner().GetIdentifier();
		}
		return this.ownerName;
	}

	private void SetOwnerName(string value)
	{
		this.ownerName = value;
	}

	public EntryState State()
	{
		return this.state;
	}

	private void SetState(EntryState value)
	{
		this.state = value;
	}

	private string CurrentUserId()
	{
		return this.currentUserId;
	}

	private void SetCurrentUserId(string value)
	{
		this.currentUserId = value;
	}

	/// <summary>
	/// Requires a primary to be set. When the current id matches both names, the primary wins; when
	/// it matches neither, the result is null.
	/// </summary>
	public UserModel ResolveCurrent()
	{
		if (this.Primary().NameEquals(this.CurrentUserId()))
		{
			return this.Primary();
		}
		if (this.Secondary() != null && this.Secondary().NameEquals(this.CurrentUserId()))
		{
			return this.Secondary();
		}
		return null;
	}

	public bool HasValidCurrent()
	{
		UserModel user = this.ResolveCurrent();
		return user != null && user.GetIsVerified();
	}

	/// <summary>
	/// Returns the participant other than the current one, compared by reference. When the current
	/// one is the primary, this returns the secondary, which may be null.
	/// </summary>
	public UserModel ResolveOther()
	{
		UserModel user = this.ResolveCurrent();
		if (user != null)
		{
			if (user != this.Primary())
			{
				return this.Primary();
			}
			return this.Secondary();
		}
		else
		{
			return null;
		}
	}

	public bool HasValidOther()
	{
		UserModel user = this.ResolveOther();
		return user != null && user.GetIsVerified();
	}

	public DateTime CreatedAt()
	{
		return this.createdAt;
	}

	private void SetCreatedAt(DateTime value)
	{
		this.createdAt = value;
	}

	public DateTime ExpiresAt()
	{
		return this.expiresAt;
	}

	private void SetExpiresAt(DateTime value)
	{
		this.expiresAt = value;
	}

	public DateTime UpdatedAt()
	{
		return this.updatedAt;
	}

	private void SetUpdatedAt(DateTime value)
	{
		this.updatedAt = value;
	}

	public DateTime ValidatedAt()
	{
		return this.validatedAt;
	}

	private void SetValidatedAt(DateTime value)
	{
		this.validatedAt = value;
	}

	/// <summary>
	/// Five states count as final: Accepted, Called, Challenged, Rejected and Pending. None of them
	/// overlaps Open, Detailed or Lost, which AdjustPayload checks first.
	/// </summary>
	internal bool HasFinalState()
	{
		return this.State() == EntryState.Accepted || this.State() == EntryState.Called || this.State() == EntryState.Challenged || this.State() == EntryState.Rejected || this.State() == EntryState.Pending;
	}

	/// <summary>
	/// True when the entry has no name or is Detailed or Unknown, and the given user is not the
	/// primary object. The user check compares references, not names.
	/// </summary>
	public bool IsReplaceable(UserModel user)
	{
		return (!this.HasName() || this.State() == EntryState.Detailed || this.State() == EntryState.Unknown) && this.Primary() != user;
	}

	/// <summary>
	/// Maps each of the ten states to a table string. ParseState uses the same keys, so the two
	/// methods round-trip.
	/// </summary>
	private static string StateToString(EntryState value)
	{
		switch (value)
		{
		case EntryState.Unknown:
			return StringTable2.Get(-582808780);
		case EntryState.Detailed:
			return StringTable2.Get(-582808825);
		case EntryState.Accepted:
			return StringTable2.Get(-582808814);
		case EntryState.Rejected:
			return StringTable2.Get(-582808807);
		case EntryState.Open:
			return StringTable2.Get(-582808856);
		case EntryState.Closed:
			return StringTable2.Get(-582808838);
		case EntryState.Lost:
			return StringTable2.Get(-582808892);
		case EntryState.Pending:
			return StringTable2.Get(-582808873);
		case EntryState.Called:
			return StringTable2.Get(-582808927);
		case EntryState.Challenged:
			return StringTable2.Get(-582808911);
		default:
			throw new ArgumentOutOfRangeException(StringTable2.Get(-582808960));
		}
	}

	/// <summary>
	/// Matching is ordinal and ignores case; a value that matches no state throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	private static EntryState ParseState(string value)
	{
		if (string.Compare(value, StringTable2.Get(-582808780), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Unknown;
		}
		if (string.Compare(value, StringTable2.Get(-582808825), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Detailed;
		}
		if (string.Compare(value, StringTable2.Get(-582808814), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Accepted;
		}
		if (string.Compare(value, StringTable2.Get(-582808807), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Rejected;
		}
		if (string.Compare(value, StringTable2.Get(-582808856), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Open;
		}
		if (string.Compare(value, StringTable2.Get(-582808838), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Closed;
		}
		if (string.Compare(value, StringTable2.Get(-582808892), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Lost;
		}
		if (string.Compare(value, StringTable2.Get(-582808873), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Pending;
		}
		if (string.Compare(value, StringTable2.Get(-582808927), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Called;
		}
		if (string.Compare(value, StringTable2.Get(-582808911), StringComparison.OrdinalIgnoreCase) == 0)
		{
			return EntryState.Challenged;
		}
		throw new ArgumentOutOfRangeException(StringTable2.Get(-582808948));
	}

	/// <summary>
	/// Writes without embedding the users and without device info for the links.
	/// </summary>
	internal override void WriteCompact(ICommandSession session)
	{
		this.WriteDetails(session, this.Primary(), null, this.Secondary(), null, false);
	}

	/// <summary>
	/// Writes one object. includeUsers adds each user's compact data after its identifier. A link
	/// with a name is written by identifier only; an unnamed link is written with its full fields
	/// for the given user and device.
	/// </summary>
	internal void WriteDetails(ICommandSession session, UserModel primary, DeviceInfo primaryDevice, UserModel secondary, DeviceInfo secondaryDevice, bool includeUsers)
	{
		using (((IParameterBinder)session).BeginObject())
		{
			((IKeyedBinder)session).BindNamed(StringTable2.Get(-582808960), CacheEntry.StateToString(this.State()));
			// Skipping uint.MaxValue matches ReadFrom's default, so an unset revision is still
			// unset after a write and read.
			if (this.PrimaryRevision() != uint.MaxValue)
			{
				((IKeyedBinder)session).BindNamed(StringTable2.Get(-582808991), this.PrimaryRevision());
			}
			// A default payload is not written.
			if (this.PrimaryPayload() != default(Money))
			{
				((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582808792));
				this.PrimaryPayload().SaveTo(session);
			}
			((IKeyedBinder)session).BindNamed(StringTable2.Get(-582807139), this.ResolvedName());
			if (primary != null)
			{
				((IKeyedBinder)session).BindNamed(StringTable2.Get(-582808980), primary.GetIdentifier());
			}
			// The primary identifier and the primary itself are written only when a primary is
			// present.
			if (includeUsers && primary != null)
			{
				((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582808744));
				primary.WriteCompact(session);
			}
			if (this.PrimaryLink() != null)
			{
				if (this.PrimaryLink().HasName())
				{
					((IKeyedBinder)session).BindNamed(StringTable2.Get(-582809021), this.PrimaryLink().GetIdentifier());
				}
				else
				{
					((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582809000));
					this.PrimaryLink().WriteFields(session, primary, primaryDevice);
				}
			}
			if (secondary != null)
			{
				((IKeyedBinder)session).BindNamed(StringTable2.Get(-582809038), secondary.GetIdentifier());
			}
			if (includeUsers && secondary != null)
			{
				((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582809082));
				secondary.WriteCompact(session);
			}
			if (this.SecondaryLink() != null)
			{
				if (this.SecondaryLink().HasName())
				{
					((IKeyedBinder)session).BindNamed(StringTable2.Get(-582809065), this.SecondaryLink().GetIdentifier());
				}
				else
				{
					((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582809107));
					this.SecondaryLink().WriteFields(session, secondary, secondaryDevice);
				}
			}
			// Options are written only when present and non-empty.
			if (this.Options() != null && this.Options().GetCount() > 0)
			{
				((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582809148));
				this.Options().WriteCompact(session);
			}
		}
	}

	/// <summary>
	/// Same as WriteCompact, but with both users embedded.
	/// </summary>
	internal override void Write(ICommandSession session)
	{
		this.WriteDetails(session, this.Primary(), null, this.Secondary(), null, true);
	}

	/// <summary>
	/// Each user is read before its link, so the link is built against the user just read, or
	/// against the existing user when the record has none.
	/// </summary>
	internal override void ReadFrom(IValueBag record)
	{
		if (record.Contains(StringTable2.Get(-582808744)))
		{
			this.SetPrimary(new UserModel(record.Get(StringTable2.Get(-582808744)), false));
		}
		if (record.Contains(StringTable2.Get(-582809000)))
		{
			this.SetPrimaryLink(new MediaSegment(record.Get(StringTable2.Get(-582809000)), this.Primary(), 0uL));
		}
		if (record.Contains(StringTable2.Get(-582809082)))
		{
			this.SetSecondary(new UserModel(record.Get(StringTable2.Get(-582809082)), false));
		}
		if (record.Contains(StringTable2.Get(-582809107)))
		{
			this.SetSecondaryLink(new MediaSegment(record.Get(StringTable2.Get(-582809107)), this.Secondary(), 0uL));
		}
		if (record.Contains(StringTable2.Get(-582809130)))
		{
			this.SetCurrentUserId(record.Get(StringTable2.Get(-582809130)).Get(StringTable2.Get(-582797173), (string)null).AsString());
		}
		if (record.Contains(StringTable2.Get(-582809148)))
		{
			this.SetOptions(new StructuredData(record.Get(StringTable2.Get(-582809148)), 1));
		}
		// The primary payload is read without a Contains check, unlike the secondary payload
		// below.
		this.SetPrimaryPayload(new Money(record.Get(StringTable2.Get(-582808792))));
		if (record.Contains(StringTable2.Get(-582809181)))
		{
			this.SetSecondaryPayload(new Money(record.Get(StringTable2.Get(-582809181))));
		}
		this.SetOwnerName(record.Get(StringTable2.Get(-582807139)).AsString());
		// Missing revisions default to uint.MaxValue (unset) and 0. Missing timestamps default to
		// the current time for CreatedAt and UpdatedAt, and to DateTime.MaxValue for ExpiresAt and
		// ValidatedAt.
		this.SetPrimaryRevision(record.Get(StringTable2.Get(-582808991), uint.MaxValue).AsUInt());
		this.SetSecondaryRevision(record.Get(StringTable2.Get(-582809169), 0u).AsUInt());
		this.SetState(CacheEntry.ParseState(record.Get(StringTable2.Get(-582808960)).AsString()));
		this.SetCreatedAt(record.Get(StringTable2.Get(-582809157), DateTime.Now).AsDateTime());
		this.SetExpiresAt(record.Get(StringTable2.Get(-582809208), DateTime.MaxValue).AsDateTime());
		this.SetUpdatedAt(record.Get(StringTable2.Get(-582805600), DateTime.Now).AsDateTime());
		this.SetValidatedAt(record.Get(StringTable2.Get(-582809186), DateTime.MaxValue).AsDateTime());
	}

	/// <summary>
	/// Returns a copy with the secondary replaced and the state set to Lost or Challenged; this
	/// entry is not changed.
	/// </summary>
	internal CacheEntry DeriveSecondary(UserModel user, bool lost)
	{
		CacheEntry entry = new CacheEntry(this);
		entry.SetSecondary(user);
		entry.SetState(lost ? EntryState.Lost : EntryState.Challenged);
		return entry;
	}

	/// <summary>
	/// Returns a copy with the user in the primary slot when this entry's name equals the primary's
	/// identifier, or when both primary and user are verified. Otherwise the user goes in the
	/// secondary slot when that slot is empty, its name matches, or both are verified. A link sets
	/// the state to Detailed for the primary slot and Rejected for the secondary; without a link
	/// the state is copied. If neither slot qualifies, ArgumentException is thrown.
	/// </summary>
	internal CacheEntry DeriveLinked(UserModel user, MediaSegment link)
	{
		if (this.NameEquals(this.Primary().GetIdentifier()) || (this.Primary().GetIsVerified() && user.GetIsVerified()))
		{
			CacheEntry entry = new CacheEntry(this);
			entry.SetPrimary(user);
			if (link != null)
			{
				entry.SetPrimaryLink(new MediaSegment(link, user, 0uL));
				entry.SetState(EntryState.Detailed);
			}
			return entry;
		}
		if (this.Secondary() == null || this.NameEquals(this.Secondary().GetIdentifier()) || (this.Secondary().GetIsVerified() && user.GetIsVerified()))
		{
			CacheEntry entry2 = new CacheEntry(this);
			entry2.SetSecondary(user);
			if (link != null)
			{
				entry2.SetSecondaryLink(new MediaSegment(link, user, 0uL));
				entry2.SetState(EntryState.Rejected);
			}
			return entry2;
		}
		throw new ArgumentException(StringTable2.Get(-582809235));
	}

	/// <summary>
	/// Matches by name, so a different object with the same identifier counts; a null user never
	/// matches.
	/// </summary>
	private bool Involves(UserModel user)
	{
		return user != null && ((this.Primary() != null && this.Primary().NameEquals(user.GetIdentifier())) || (this.Secondary() != null && this.Secondary().NameEquals(user.GetIdentifier())));
	}

	/// <summary>
	/// In Open, Detailed or Lost with a primary link set, an involved user's amount has the primary
	/// payload subtracted. In a final state, the current participant's amount has the secondary
	/// payload added. In every other case the amount is returned unchanged.
	/// </summary>
	internal Money AdjustPayload(UserModel user, Money amount)
	{
		if ((this.State() == EntryState.Open || this.State() == EntryState.Detailed || this.State() == EntryState.Lost) && this.Involves(user) && this.PrimaryLink() != null)
		{
			return amount - this.PrimaryPayload();
		}
		if (this.HasFinalState() && user != null && this.ResolveCurrent() != null && this.ResolveCurrent().NameEquals(user.GetIdentifier()))
		{
			return amount + this.SecondaryPayload();
		}
		return amount;
	}

	string IDescribable.GetIdentifier()
	{
		return this.GetIdentifier();
	}

	string IDescribable.GetTypeName()
	{
		return StringTable2.Get(-582805658);
	}

	bool IDescribable.IsIdentifiable()
	{
		return true;
	}
}
