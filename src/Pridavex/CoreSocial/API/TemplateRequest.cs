/*
 * Sends a request whose text is a caller-supplied template, with placeholders filled from the
 * executor's client id and current session, user and device.
 */
using System;
using System.Text;
using Pridavex.CoreSocial.API;
internal sealed class TemplateRequest : RequestBase
{
	private readonly string template;

	public TemplateRequest(string message, IConnectionChannel inDelegate)
		: base((UserModel)null, (DeviceInfo)null, inDelegate)
	{
		// Null and empty templates are both rejected with ArgumentNullException.
		if (String.IsNullOrEmpty(message))
		{
			throw new ArgumentNullException(StringTable2.Get(-582796982));
		}
		template = message;
	}

	protected override void PrepareRequest()
	{
	}

	protected override void WriteCustomData(ICommandSession value)
	{
	}

	public override void Execute(IListManager manager)
	{
		PrepareRequest();
		SetState(JobState.Executing);
		StringBuilder builder = new StringBuilder(template);
		// Each placeholder is replaced everywhere it occurs. With no current session, user or
		// device, the matching value becomes an empty string, and StringBuilder.Replace removes a
		// token whose replacement is null.
		builder.Replace(StringTable2.Get(-582788263), GetExecutor().ClientID)
			.Replace(StringTable2.Get(-582788306), GetExecutor().CurrentSession())
			.Replace(StringTable2.Get(-582788296), (GetExecutor().CurrentSession() != null) ? GetExecutor().CurrentSession().GetId() : string.Empty)
			.Replace(StringTable2.Get(-582788341), (GetExecutor().CurrentSession() != null) ? GetExecutor().CurrentSession().GetKey() : string.Empty)
			.Replace(StringTable2.Get(-582788328), (GetExecutor().CurrentSession() != null && GetExecutor().CurrentSession().User() != null) ? GetExecutor().CurrentSession().User().GetId() : string.Empty)
			.Replace(StringTable2.Get(-582788373), (GetExecutor().CurrentSession() != null && GetExecutor().CurrentSession().Device() != null) ? GetExecutor().CurrentSession().Device().GetId() : string.Empty)
			.Replace(StringTable2.Get(-582788360), (GetExecutor().CurrentSession() != null && GetExecutor().CurrentSession().Device() != null) ? GetExecutor().CurrentSession().Device().GetIdentifier() : string.Empty);
		GetExecutor().OpenWithToken(this, builder.ToString(), Tag());
	}

	protected override void HandleCustomResponse(ResponseMessage response)
	{
		// Any response handed here marks the job successful; nothing in it is read.
		SetState(JobState.FinishedWithSuccess);
	}
}
