/*
 * Abstract request step that stores results from a server response in fields that subclasses set
 * and callers read. On a normal response it reads a nested bag under a fixed key into a UserModel,
 * an optional Money and the configuration's entries, then marks the job finished with success. On
 * an error response it copies the strings of a nested error list into Names before passing the
 * response to the base handler.
 */
using System.Collections.Generic;

internal abstract class ResponseReaderBase : ManifestStep
{
	private UserModel location;

	private Money payload;

	private IEnumerable<TypedEntry> items;

	private string[] names;

	public ResponseReaderBase(PackageInfo package, UserModel user, IConnectionChannel channel) : base(package, user, channel)
	{
	}

	public UserModel Location()
	{
		return this.location;
	}

	protected void SetLocation(UserModel value)
	{
		this.location = value;
	}

	public Money Payload()
	{
		return this.payload;
	}

	protected void SetPayload(Money value)
	{
		this.payload = value;
	}

	public IEnumerable<TypedEntry> Items()
	{
		return this.items;
	}

	protected void SetItems(IEnumerable<TypedEntry> value)
	{
		this.items = value;
	}

	public string[] Names()
	{
		return this.names;
	}

	protected void SetNames(string[] value)
	{
		this.names = value;
	}

	protected override void HandleCustomResponse(ResponseMessage response)
	{
		if (response != null && response.GetBody() != null && response.GetBody().Contains(StringTable2.Get(-582795436)))
		{
			IValueBag bag = response.GetBody().Get(StringTable2.Get(-582795436));
			// The new UserModel takes its verified flag from the session.
			this.SetLocation(new UserModel(bag, this.GetSession().GetIsVerified()));
			if (bag.Contains(StringTable2.Get(-582778896)))
			{
				this.SetPayload(new Money(bag.Get(StringTable2.Get(-582778896))));
			}
			this.SetItems(this.GetConfiguration().ReadEntries(bag));
		}
		// Success is set even when the body lacks the key, in which case Location, Payload and
		// Items keep their earlier values.
		this.SetState(JobState.FinishedWithSuccess);
	}

	protected override StepResult ProcessResponseWithError(ResponseMessage response, ref CallResult result)
	{
		if (response.GetBody() != null)
		{
			IValueBag error = response.GetBody().Get(StringTable2.Get(-582798751), (IValueBag)null);
			if (error != null)
			{
				IValueBag list = error.Get(StringTable2.Get(-582788821), (IValueBag)null);
				if (list != null && list.Count() > 0)
				{
					// The array is sized from Count() and filled in the order that Children()
					// yields items.
					this.SetNames(new string[list.Count()]);
					int index = 0;
					foreach (IValueBag item in list.Children())
					{
						this.Names()[index++] = item.AsString();
					}
				}
			}
		}
		return base.ProcessResponseWithError(response, ref result);
	}
}
