/*
 * Requests for operations on store items, built on the TargetedTask and RequestBase classes.
 * RequestOperation and the ItemOperation subclasses each set an identifier and, in PrepareRequest,
 * pass aiv a string made from table fragments and __nfc2816b2bacc0563f3ec3d51 values.
 * ItemOperation checks that the item has an owner that passes aba, keeps that owner as Context,
 * writes endpoint, session and label data in one group, and sets Target from the response.
 * ProductValidationRequest succeeds only when nested product data matches the source.
 * ConfirmOperation requires an endpoint and sets the flag that adds executor-written data.
 */
using System;

internal sealed class RequestOperation : TargetedTask
{
	#region Init

	/// <summary>
	/// The base constructor has already received user and source when these checks run. The source
	/// must also pass aba, otherwise ArgumentOutOfRangeException is thrown.
	/// </summary>
	public RequestOperation(PackageInfo source, UserModel user, IConnectionChannel channel)
		: base(source, user, false, channel)
	{
		if (user == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582795436));
		}
		if (source == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582807146));
		}
		if (!source.aba())
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582807146));
		}
		this.SetIdentifier(StringTable2.art(-582786633));
	}

	#endregion Init

	#region Methods

	protected override void PrepareRequest()
	{
		// Joins two table fragments with the session's and the source's
		// __nfc2816b2bacc0563f3ec3d51 values and passes the result to aiv.
		this.aiv(StringTable2.art(-582786049) + this.GetSession().__nfc2816b2bacc0563f3ec3d51()
			+ StringTable2.art(-582786816) + this.GetSource().__nfc2816b2bacc0563f3ec3d51());
	}

	/// <summary>
	/// Any response counts as success; its content is not inspected.
	/// </summary>
	protected override void HandleCustomResponse(ResponseMessage response)
	{
		this.bmu(JobState.FinishedWithSuccess);
	}

	#endregion Methods
}

internal abstract class ItemOperation : RequestBase
{
	#region Fields

	private PackageInfo m_context;
	private ResourceEntry m_source;
	private ResourceEntry m_target;
	private string m_label;
	/// <summary>
	/// Set by subclasses; when true, WriteCustomData adds executor-written data to the group.
	/// </summary>
	private bool m_flagged;

	#endregion Fields

	#region Init

	/// <summary>
	/// The item must be non-null, must have an Owner, and that Owner must pass aba. The Owner
	/// becomes Context, and Target stays null until a response is handled.
	/// </summary>
	internal ItemOperation(ResourceEntry item, UserModel user, DeviceInfo endpoint, string label, IConnectionChannel channel)
		: base(user, endpoint, channel)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582808060));
		}
		if (item.Owner() == null)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582808060), StringTable2.art(-582786976));
		}
		if (!item.Owner().aba())
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582808060), StringTable2.art(-582779726));
		}
		if (user == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582795436));
		}
		this.SetContext(item.Owner());
		this.SetSource(item);
		this.SetLabel(label);
	}

	#endregion Init

	#region Properties

	public PackageInfo Context()
	{
		return this.m_context;
	}

	private void SetContext(PackageInfo value)
	{
		m_context = value;
	}

	public ResourceEntry Source()
	{
		return this.m_source;
	}

	private void SetSource(ResourceEntry value)
	{
		m_source = value;
	}

	public ResourceEntry Target()
	{
		return this.m_target;
	}

	private void SetTarget(ResourceEntry value)
	{
		m_target = value;
	}

	public string Label()
	{
		return this.m_label;
	}

	private void SetLabel(string value)
	{
		m_label = value;
	}

	protected bool IsFlagged()
	{
		return this.m_flagged;
	}

	protected void IsFlagged(bool value)
	{
		m_flagged = value;
	}

	#endregion Properties

	#region Methods

	protected override void WriteCustomData(ICommandSession session)
	{
		// The group is opened inside using, so it is closed even if a bind call throws.
		using (((IParameterBinder)session).BeginGroup())
		{
			// The endpoint and label entries are written only when present; the session entry is
			// always written.
			if (this.GetEndpoint() != null)
			{
				((IKeyedBinder)session).BindNamed(StringTable2.art(-582810358), this.GetEndpoint().__nfc2816b2bacc0563f3ec3d51());
			}
			((IKeyedBinder)session).BindNamed(StringTable2.art(-582807130), this.GetSession().__nfc2816b2bacc0563f3ec3d51());
			if (!string.IsNullOrEmpty(this.Label()))
			{
				((IKeyedBinder)session).BindNamed(StringTable2.art(-582801602), this.Label());
			}
			if (this.IsFlagged())
			{
				// Writes extra data into the same session while the group is still open.
				this.GetExecutor().__nea4e2879360ffd54ce93705b().dac().axf(StringTable2.art(-582786946), session);
			}
		}
	}

	protected override void HandleCustomResponse(ResponseMessage response)
	{
		// Target is built from Context and one field of the response before the job is marked as
		// successful.
		this.SetTarget(ResourceEntry.Create(this.Context(), response.cef().Get(StringTable2.art(-582808060))));
		this.bmu(JobState.FinishedWithSuccess);
	}

	#endregion Methods
}

internal sealed class ItemPurchaseRequest : ItemOperation
{
	#region Init

	internal ItemPurchaseRequest(ResourceEntry item, UserModel user, IConnectionChannel channel)
		: base(item, user, null, null, channel)
	{
		// Uses the same identifier string as ProductValidationRequest.
		this.SetIdentifier(StringTable2.art(-582783974));
	}

	#endregion Init

	#region Methods

	protected override void PrepareRequest()
	{
		// Identical to ProductValidationRequest's string except for the last fragment.
		this.aiv(string.Concat(new string[]
		{
			StringTable2.art(-582783845),
			this.Context().__nfc2816b2bacc0563f3ec3d51(),
			StringTable2.art(-582786789),
			this.Source().__nfc2816b2bacc0563f3ec3d51(),
			StringTable2.art(-582786843)
		}));
	}

	#endregion Methods
}

internal sealed class ProductValidationRequest : ItemOperation
{
	#region Init

	internal ProductValidationRequest(ResourceEntry item, UserModel user, IConnectionChannel channel)
		: base(item, user, null, null, channel)
	{
		this.SetIdentifier(StringTable2.art(-582783974));
	}

	#endregion Init

	#region Methods

	protected override void PrepareRequest()
	{
		this.aiv(string.Concat(new string[]
		{
			StringTable2.art(-582783845),
			this.Context().__nfc2816b2bacc0563f3ec3d51(),
			StringTable2.art(-582786789),
			this.Source().__nfc2816b2bacc0563f3ec3d51(),
			StringTable2.art(-582786873)
		}));
	}

	protected override void HandleCustomResponse(ResponseMessage response)
	{
		// Success requires the product entry, its details entry and a positive cia check of the
		// source against one details value. A missing level at any point falls through to the
		// error.
		if (response.cef().Contains(StringTable2.art(-582786859)))
		{
			IValueBag product = response.cef().Get(StringTable2.art(-582786859));
			if (product != null && product.Contains(StringTable2.art(-582811455)))
			{
				IValueBag details = product.Get(StringTable2.art(-582811455));
				if (details != null && this.Source().cia(details.Get(StringTable2.art(-582797173)).GetValue()))
				{
					this.bmu(JobState.FinishedWithSuccess);
					return;
				}
			}
		}
		// Reports the failure as InvalidProductType with GameItemNotPurchased before marking the
		// job as failed.
		this.SetError(new ApiError(StringTable2.art(-582786893), ResultCode.InvalidProductType, ErrorCode.GameItemNotPurchased));
		this.bmu(JobState.FinishedWithFailure);
	}

	#endregion Methods
}

internal sealed class ConfirmOperation : ItemOperation
{
	#region Init

	internal ConfirmOperation(ResourceEntry item, UserModel user, DeviceInfo endpoint, string label, IConnectionChannel channel)
		: base(item, user, endpoint, label, channel)
	{
		// The base class accepts a null endpoint, but this operation requires one.
		if (endpoint == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582807829));
		}
		this.SetIdentifier(StringTable2.art(-582786823));
		// Makes WriteCustomData add executor-written data to the group.
		this.IsFlagged(true);
	}

	#endregion Init

	#region Methods

	protected override void PrepareRequest()
	{
		// Same as the purchase string but with no trailing fragment.
		this.aiv(StringTable2.art(-582783845) + this.Context().__nfc2816b2bacc0563f3ec3d51()
			+ StringTable2.art(-582786789) + this.Source().__nfc2816b2bacc0563f3ec3d51());
	}

	#endregion Methods
}
