/*
 * Defines a provider that uses Credentials.Token at the public privacy level, version 1.0, and
 * fixed StringTable2 strings for name, identifier, group and summary. CreateDefinition builds a
 * TokenFlow from the credentials, two parameter dictionaries and a one-item string array, with
 * OnResponse as the callback.
 */
using System;
using System.Collections.Generic;

internal sealed class CoreProvider : ProviderBase
{
	private static readonly Version DefinitionVersion = new Version(1, 0);

	internal CoreProvider(Session session) : base(StringTable2.Get(-582788062), session, Credentials.Token, PrivacyLevel.Public, StringTable2.Get(-582788044), StringTable2.Get(-582788089), CoreProvider.DefinitionVersion, StringTable2.Get(-582788074))
	{
	}

	/// <summary>
	/// Uses the same string the constructor passes as the group, so the descriptor matches this
	/// provider's group and privacy level.
	/// </summary>
	public static ValueMapping CreateDescriptor()
	{
        return new ValueMapping(StringTable2.Get(-582788089), PrivacyLevel.Public);
	}

	internal override OperationBase CreateDefinition()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		Dictionary<string, string> tokenParameters = new Dictionary<string, string>();
        parameters.Add(StringTable2.Get(-582790160), StringTable2.Get(-582790208));
        parameters.Add(StringTable2.Get(-582790186), StringTable2.Get(-582803437));
        parameters.Add(StringTable2.Get(-582790230), StringTable2.Get(-582790220));
        parameters.Add(StringTable2.Get(-582790258), StringTable2.Get(-582790243));
        tokenParameters.Add(StringTable2.Get(-582790309), StringTable2.Get(-582803384));
        tokenParameters.Add(StringTable2.Get(-582790363), StringTable2.Get(-582790243));
		// One string serves three roles: a value in parameters, a value in tokenParameters and the
		// only item of the trailing array.
		return new TokenFlow(GetCredentials(), StringTable2.Get(-582790352), parameters, StringTable2.Get(-582790371), tokenParameters, new string[] { StringTable2.Get(-582790243) }, OnResponse);
	}

	private void OnResponse(object sender, ProviderResponse response)
	{
	}
}
