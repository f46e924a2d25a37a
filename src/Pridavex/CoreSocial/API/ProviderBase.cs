/*
 * Base for named providers that check their descriptive fields once in the constructor and keep
 * them read-only. IsSatisfied asks the session for an entry matching this provider's credentials,
 * so the result follows the session's current state. Because it is an INameProvider,
 * AccessRuleCollection.Add4 accepts a subclass with no users. WriteTo and ReadFrom both throw, so
 * these providers cannot be serialized.
 */
using System;

internal abstract class ProviderBase : NamedObject, IIdentity, INameProvider
{
	private readonly Session session;

	private readonly Credentials credentials;

	private readonly PrivacyLevel privacyLevel;

	private readonly string identifier;

	private readonly string group;

	private readonly string summary;

	private readonly Version version;

	internal abstract OperationBase CreateDefinition();

	/// <summary>
	/// Session and version must be non-null, and identifier, group and summary must be non-empty.
	/// An empty string also throws ArgumentNullException. Credentials and privacy level are stored
	/// unchecked, and the name is left to the base class.
	/// </summary>
	protected ProviderBase(string name, Session session, Credentials credentials, PrivacyLevel privacyLevel, string identifier, string group, Version version, string summary) : base(name)
	{
		if (session == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582808478));
		}
		if (string.IsNullOrEmpty(identifier))
		{
            throw new ArgumentNullException(StringTable2.Get(-582804685));
		}
		if (string.IsNullOrEmpty(group))
		{
            throw new ArgumentNullException(StringTable2.Get(-582798939));
		}
		if (version == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582798442));
		}
		if (string.IsNullOrEmpty(summary))
		{
            throw new ArgumentNullException(StringTable2.Get(-582790459));
		}
		this.session = session;
		this.credentials = credentials;
		this.privacyLevel = privacyLevel;
		this.identifier = identifier;
		this.group = group;
		this.version = version;
		this.summary = summary;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public string GetIdentifier()
	{
		return identifier;
	}

	public string GetGroup()
	{
		return group;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public Credentials GetCredentials()
	{
		return credentials;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public PrivacyLevel GetPrivacyLevel()
	{
		return privacyLevel;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public string Summary()
	{
		return summary;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public Version GetVersion()
	{
		return version;
	}

    [System.Runtime.CompilerServices.SpecialName]
	public bool IsSatisfied()
	{
		// Both a found entry and a true HasName2 on it are needed; a missing entry gives false.
		TypedEntry entry = session.FindProvider(GetCredentials());
		return entry != null && entry.HasName2();
	}

	/// <summary>
	/// Lets subclasses such as ExtendedProvider pass the session's device id into their flow.
	/// </summary>
	protected IUserProfile2 GetHost()
	{
		return session.GetDeviceId();
	}

	internal override void WriteTo(ICommandSession session)
	{
        throw new InvalidOperationException(StringTable2.Get(-582788020));
	}

	internal override void ReadFrom(IValueBag values)
	{
        throw new InvalidOperationException(StringTable2.Get(-582788020));
	}

	/// <summary>
	/// Returns the identifier, not the name passed to the base.
	/// </summary>
	public override string ToString()
	{
		return GetIdentifier();
	}
}
