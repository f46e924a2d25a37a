/*
 * Defines a provider that uses Credentials.WebLogin at the friends privacy level, version 1.0.
 * CreateDefinition builds a WebAuthFlow that also gets the session's device id from GetHost.
 */
using System;

internal sealed class ExtendedProvider : ProviderBase
{
	private static readonly Version DefinitionVersion = new Version(1, 0);

	internal ExtendedProvider(Session session) : base(StringTable2.Get(-582790443), session, Credentials.WebLogin, PrivacyLevel.Friends, StringTable2.Get(-582790482), StringTable2.Get(-582790472), ExtendedProvider.DefinitionVersion, StringTable2.Get(-582790518))
	{
	}

	public static ValueMapping CreateDescriptor()
	{
        return new ValueMapping(StringTable2.Get(-582790472), PrivacyLevel.Friends);
	}

	internal override OperationBase CreateDefinition()
	{
		string[] scopes = new string[]{StringTable2.Get(-582790553), StringTable2.Get(-582790576), StringTable2.Get(-582790641)};
		// The flow takes three scope strings and a null argument before the OnResponse callback.
		return new WebAuthFlow(GetCredentials(), GetHost(), StringTable2.Get(-582795947), new string[]{StringTable2.Get(-582790718)}, StringTable2.Get(-582790746), StringTable2.Get(-582790782), StringTable2.Get(-582790800), StringTable2.Get(-582790874), StringTable2.Get(-582790896), scopes, null, OnResponse);
	}

	private void OnResponse(object sender, ProviderResponse response)
	{
	}
}
