/*
 * Request step that sends one nested object holding the session and device identifiers plus
 * whichever of three optional strings are non-empty, and reads the reply through
 * ResponseReaderBase. The constructor throws InvalidOperationException when all three strings are
 * null or empty. It stores the strings and a signature, sets a fixed step identifier, and makes
 * the device the endpoint that WriteCustomData reads its identifier from.
 */
using System;

internal sealed class SignedRequestStep : ResponseReaderBase
{
	private string identifier;

	private string label;

	private string value;

	private SignatureInfo signature;

	public SignedRequestStep(PackageInfo package, DeviceInfo device, UserModel user, string identifier, string label, string value, SignatureInfo signature, IConnectionChannel channel) : base(package, user, channel)
	{
		if (string.IsNullOrEmpty(identifier) && string.IsNullOrEmpty(label) && string.IsNullOrEmpty(value))
		{
			throw new InvalidOperationException(StringTable2.Get(-582788733));
		}
		this.AssignIdentifier(identifier);
		this.AssignLabel(label);
		this.AssignValue(value);
		this.AssignSignature(signature);
		this.SetIdentifier(StringTable2.Get(-582786427));
		this.SetEndpoint(device);
	}

	public string Identifier()
	{
		return this.identifier;
	}

	private void AssignIdentifier(string text)
	{
		this.identifier = text;
	}

	public string Label()
	{
		return this.label;
	}

	private void AssignLabel(string text)
	{
		this.label = text;
	}

	public string Value()
	{
		return this.value;
	}

	private void AssignValue(string text)
	{
		this.value = text;
	}

	public SignatureInfo Signature()
	{
		return this.signature;
	}

	private void AssignSignature(SignatureInfo info)
	{
		this.signature = info;
	}

	protected override void WriteCustomData(ICommandSession session)
	{
		using (((IParameterBinder)session).BeginObject())
		{
			using (((IParameterBinder)session).BeginObject(StringTable2.Get(-582795436)))
			{
				((IKeyedBinder)session).BindNamed(StringTable2.Get(-582797173), this.GetSession().GetIdentifier());
				((IKeyedBinder)session).BindNamed(StringTable2.Get(-582810358), this.GetEndpoint().GetIdentifier());
				// Empty and null strings are both omitted, so the receiver cannot tell them apart.
				// Example: identifier "x", label null and value "" send only the identifier field.
				if (!string.IsNullOrEmpty(this.Identifier()))
				{
					((IKeyedBinder)session).BindNamed(StringTable2.Get(-582779163), this.Identifier());
				}
				if (!string.IsNullOrEmpty(this.Label()))
				{
					((IKeyedBinder)session).BindNamed(StringTable2.Get(-582779134), this.Label());
				}
				if (!string.IsNullOrEmpty(this.Value()))
				{
					((IKeyedBinder)session).BindNamed(StringTable2.Get(-582779222), this.Value());
				}
			}
		}
	}
}
