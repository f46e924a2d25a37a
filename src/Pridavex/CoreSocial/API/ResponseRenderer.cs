/*
 * Request step that asks for user data at a chosen detail level and turns the response into a
 * locator user, an optional payload and an entry list. PrepareRequest appends a suffix to the step
 * name for Detailed or ContextOnly, leaves it unchanged for Minimal, and throws for any other
 * value. HandleCustomResponse builds the locator from a nested bag and may then replace it with
 * one built from structured options. AppendTo copies the results into a Session only when the
 * locator is verified.
 */
using System;
using System.Collections.Generic;

internal sealed class ResponseRenderer : ManifestStep
{
	private DetailLevel detailLevel;

	private UserModel locator;

	private Money payload;

	private IEnumerable<TypedEntry> items;

	public ResponseRenderer(PackageInfo package, UserModel user, DetailLevel detailLevel, IConnectionChannel channel) : base(package, user, channel)
	{
		this.SetDetailLevel(detailLevel);
	}

	public DetailLevel DetailLevel()
	{
		return this.detailLevel;
	}

	private void SetDetailLevel(DetailLevel value)
	{
		this.detailLevel = value;
	}

	public UserModel Locator()
	{
		return this.locator;
	}

	private void SetLocator(UserModel value)
	{
		this.locator = value;
	}

	public Money Payload()
	{
		return this.payload;
	}

	private void SetPayload(Money value)
	{
		this.payload = value;
	}

	public IEnumerable<TypedEntry> Items()
	{
		return this.items;
	}

	private void SetItems(IEnumerable<TypedEntry> value)
	{
		this.items = value;
	}

	protected override void PrepareRequest()
	{
		base.PrepareRequest();
		switch (this.DetailLevel())
		{
		case global::DetailLevel.Minimal:
			break;
		case global::DetailLevel.Detailed:
			this.SetName(this.GetName() + StringTable2.Get(-582788527));
			break;
		case global::DetailLevel.ContextOnly:
			this.SetName(this.GetName() + StringTable2.Get(-582788573));
			break;
		default:
			throw new InvalidOperationException(StringTable2.Get(-582788558) + this.DetailLevel());
		}
	}

	protected override void WriteCustomData(ICommandSession session)
	{
		using (((IParameterBinder)session).BeginObject())
		{
			// The executor's user identifier is sent only when this step's session is unverified
			// and that user has a name; otherwise an empty object is written.
			if (!this.GetSession().GetIsVerified() && this.GetExecutor().GetSession().GetUser().HasName())
			{
				((IKeyedBinder)session).BindNamed(StringTable2.Get(-582788583), this.GetExecutor().GetSession().GetUser().GetIdentifier());
			}
		}
	}

	protected override void HandleCustomResponse(ResponseMessage response)
	{
		// Clearing the locator first means a response with neither key leaves nothing for AppendTo
		// to copy.
		this.SetLocator(null);
		if (response.GetBody() != null && response.GetBody().Contains(StringTable2.Get(-582795436)))
		{
			IValueBag bag = response.GetBody().Get(StringTable2.Get(-582795436));
			this.SetLocator(new UserModel(bag, this.GetSession().GetEmail(), this.GetSession().GetIsVerified()));
			if (bag.Contains(StringTable2.Get(-582778896)))
			{
				this.SetPayload(new Money(bag.Get(StringTable2.Get(-582778896))));
			}
			this.SetItems(this.GetConfiguration().ReadEntries(bag));
		}
		if (response.GetBody() != null && response.GetBody().Contains(StringTable2.Get(-582798442)))
		{
			if (response.GetBody().Contains(StringTable2.Get(-582809148)))
			{
				// When both keys are present, this locator replaces the one built from the nested
				// bag, and the second key's int value is passed with the options data.
				this.SetLocator(new UserModel(this.GetSession(), new StructuredData(response.GetBody().Get(StringTable2.Get(-582809148)), response.GetBody().Get(StringTable2.Get(-582798442)).AsInt())));
			}
		}
		this.SetState(JobState.FinishedWithSuccess);
	}

	public void AppendTo(Session session)
	{
		// Providers, user and money are set together, and only when the locator is verified.
		if (session != null && this.Locator() != null && this.Locator().GetIsVerified())
		{
			session.SetProviders(this.Items());
			session.SetUser(this.Locator());
			session.SetMoney(this.Payload());
		}
	}
}
