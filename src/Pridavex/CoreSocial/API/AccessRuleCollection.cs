/*
 * Keeps a map from identity keys to lists of users and writes the label, the owner and the entries
 * into a command session. Every mutator first calls EnsureEditable, so only an instance built with
 * editable true can change. Each mutator then validates its input and gets the list for an
 * identity through GetOrCreateList, so each key holds one list that later calls append to. Copy
 * returns a read-only instance over a new dictionary, but its user lists are the same objects as
 * this instance's. Write emits one object in this order: an optional label, the owner object, an
 * extra binding in one owner/entry case, and then the entries array.
 */
using System;
using System.Collections.Generic;

internal sealed class AccessRuleCollection
{
	/// <summary>
	/// Set once at construction. When false, every mutator throws InvalidOperationException,
	/// including Reset because it calls Clear.
	/// </summary>
	private readonly bool editable;

	private IDescribable owner;

	private string label;

	/// <summary>
	/// Value lists are created by GetOrCreateList and afterwards only appended to, or dropped all
	/// at once by Clear.
	/// </summary>
	private readonly Dictionary<IIdentity, IList<UserModel>> entries;

	internal AccessRuleCollection(bool editable)
	{
		this.editable = editable;
		entries = new Dictionary<IIdentity, IList<UserModel>>();
	}

	/// <summary>
	/// A null or empty source gives a fresh empty map. Otherwise the pairs are copied into a new
	/// dictionary, but each value is still the caller's list object. Owner and label are assigned
	/// here without ValidateOwner or EnsureEditable.
	/// </summary>
	internal AccessRuleCollection(bool editable, IDescribable owner, string label, Dictionary<IIdentity, IList<UserModel>> source)
	{
		this.owner = owner;
		this.label = label;
		entries = ((source != null && source.Count > 0) ? new Dictionary<IIdentity, IList<UserModel>>(source) : new Dictionary<IIdentity, IList<UserModel>>());
		this.editable = editable;
	}

	public IDescribable GetOwner()
	{
		return owner;
	}

	public void SetOwner(IDescribable value)
	{
		ApplyOwner(value);
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		ApplyLabel(value);
	}

	public IEnumerable<IIdentity> GetKeys()
	{
		return entries.Keys;
	}

	public int Count()
	{
		return entries.Count;
	}

	/// <summary>
	/// Returns true for an empty collection and stops at the first key whose IsSatisfied is false.
	/// </summary>
	public bool AreAllSatisfied()
	{
		foreach (IIdentity identity in entries.Keys)
		{
			if (!identity.IsSatisfied())
			{
				return false;
			}
		}
        return true;
	}

	private void ApplyOwner(IDescribable value)
	{
        EnsureEditable();
        ValidateOwner(value);
		owner = value;
	}

	private void ApplyLabel(string value)
	{
        EnsureEditable();
		label = value;
	}

	/// <summary>
	/// A null user still creates an empty list for the identity. Duplicates are skipped only for
	/// users that have a name, as ContainsUser decides.
	/// </summary>
	public void Add5(IIdentity identity, UserModel user)
	{
        EnsureEditable();
        ValidateIdentity(identity);
		IList<UserModel> users = GetOrCreateList(identity);
		if (user != null && !ContainsUser(users, user))
		{
			users.Add(user);
		}
	}

	public void Add4(IIdentity identity, UserModel[] users)
	{
        EnsureEditable();
        ValidateIdentity(identity);
		if (users == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582808501));
		}
		// Only non-null users with a name or an email count. For example, {null, a user with
		// neither, a user with an email} gives 1.
		int validCount = CountValid(users);
		bool isAllowAll = identity != null && identity.GetName() == AllowAllPolicy.GetInstance().GetName();
		// An empty effective user set is accepted only for INameProvider identities, such as
		// ProviderBase subclasses, or for the allow-all policy.
		if (validCount == 0 && !(identity is INameProvider) && !isAllowAll)
		{
            throw new ArgumentException(StringTable2.Get(-582808489));
		}
		if (validCount != 0)
		{
			// The allow-all identity must carry no users, so any valid user for it is rejected.
			if (isAllowAll)
			{
                throw new ArgumentOutOfRangeException(StringTable2.Get(-582808501), StringTable2.Get(-582808545));
			}
		}
		IList<UserModel> list = GetOrCreateList(identity);
		if (users != null)
		{
			UserModel[] array = users;
			for (int i = 0; i < array.Length; i++)
			{
				UserModel user = array[i];
				// This is the same filter as CountValid, so invalid items are dropped silently
				// once the call has passed validation.
				if (user != null && (user.HasName() || user.HasEmail()) && !ContainsUser(list, user))
				{
					list.Add(user);
				}
			}
		}
	}

	/// <summary>
	/// Stores the literal as a UserModel, with a null first argument, under the TrueCondition key.
	/// No duplicate check is made, so the same literal can be stored twice.
	/// </summary>
	public void AddLiteral(string literal)
	{
        EnsureEditable();
		if (string.IsNullOrEmpty(literal))
		{
            throw new ArgumentNullException(StringTable2.Get(-582810659));
		}
		IList<UserModel> users = GetOrCreateList(TrueCondition.GetInstance());
		users.Add(new UserModel((string)null, literal));
	}

	public void AddLiterals(string[] literals)
	{
        EnsureEditable();
		if (literals == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582810703));
		}
		// At least one non-empty string is required. Null and empty items are then skipped, so
		// {"", "a", null} adds one user.
		if (CountNonEmpty(literals) == 0)
		{
            throw new ArgumentException(StringTable2.Get(-582810742));
		}
		IList<UserModel> users = GetOrCreateList(TrueCondition.GetInstance());
		string[] array = literals;
		for (int i = 0; i < array.Length; i++)
		{
			string literal = array[i];
			if (!string.IsNullOrEmpty(literal))
			{
				users.Add(new UserModel((string)null, literal));
			}
		}
	}

	public void Clear()
	{
        EnsureEditable();
		entries.Clear();
	}

	public void Reset()
	{
		Clear();
	}

	private static int CountValid(UserModel[] users)
	{
		if (users == null || users.Length == 0)
		{
			return 0;
		}
		int num = 0;
		UserModel[] array = users;
		for (int i = 0; i < array.Length; i++)
		{
			UserModel user = array[i];
			if (user != null && (user.HasName() || user.HasEmail()))
			{
				num++;
			}
		}
		return num;
	}

	private static int CountNonEmpty(string[] values)
	{
		if (values == null || values.Length == 0)
		{
			return 0;
		}
		int num = 0;
		string[] array = values;
		for (int i = 0; i < array.Length; i++)
		{
			string value = array[i];
			if (!string.IsNullOrEmpty(value))
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Users without a name never count as duplicates, so repeated email-only users are all kept.
	/// Named users are compared through List.Contains, which uses UserModel equality.
	/// </summary>
	private static bool ContainsUser(IList<UserModel> users, UserModel user)
	{
		if (!user.HasName())
		{
			return false;
		}
		return users.Contains(user);
	}

	private void EnsureEditable()
	{
		if (!editable)
		{
            throw new InvalidOperationException(StringTable2.Get(-582810753));
		}
	}

	/// <summary>
	/// The owner must derive from NamedObject; implementing IDescribable alone is rejected.
	/// </summary>
	private static void ValidateOwner(IDescribable value)
	{
		if (!(value is NamedObject))
		{
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582810825), StringTable2.Get(-582810880));
		}
	}

	private static void ValidateIdentity(IIdentity identity)
	{
		if (!(identity is NamedObject))
		{
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582810883), StringTable2.Get(-582810932));
		}
	}

	private IList<UserModel> GetOrCreateList(IIdentity identity)
	{
		IList<UserModel> users;
		if (entries.TryGetValue(identity, out users))
		{
			return users;
		}
		users = new List<UserModel>();
		entries.Add(identity, users);
		return users;
	}

	/// <summary>
	/// Matches by GetName with ordinal string equality instead of a key lookup, so any key whose
	/// name equals the given one counts.
	/// </summary>
	private bool ContainsKeyNamed(string name)
	{
		if (entries != null)
		{
			foreach (KeyValuePair<IIdentity, IList<UserModel>> current in entries)
			{
				if (current.Key.GetName() == name)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The copy cannot be edited. Its label and owner references are shared, and its entry lists
	/// are the same objects as this instance's.
	/// </summary>
	internal AccessRuleCollection Copy()
	{
		return new AccessRuleCollection(false, owner, label, entries);
	}

	private void WriteOwner(ICommandSession session)
	{
		using (((IParameterBinder)session).BeginObject())
		{
			// Writes the name only when it is non-empty and differs from DisplayName ignoring
			// case; DisplayName is always written. An owner must be set before this runs.
			if (!string.IsNullOrEmpty(GetOwner().GetName()) && string.Compare(GetOwner().GetName(), GetOwner().DisplayName(), StringComparison.InvariantCultureIgnoreCase) != 0)
			{
                ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582797173), GetOwner().GetName());
			}
            ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582805616), GetOwner().DisplayName());
		}
	}

	private void WriteEntries(ICommandSession session)
	{
		using (((IParameterBinder)session).BeginArray())
		{
			foreach (KeyValuePair<IIdentity, IList<UserModel>> current in entries)
			{
				using (((IParameterBinder)session).BeginObject())
				{
                    ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582810993), current.Key.GetName());
					// An entry with a null or empty list is written with its name only and no
					// users array.
					if (current.Value != null && current.Value.Count > 0)
					{
						using (((IParameterBinder)session).BeginArray(StringTable2.Get(-582808501)))
						{
							foreach (UserModel user in current.Value)
							{
								user.WriteIdentity(session);
							}
						}
					}
				}
			}
		}
	}

	internal void Write(ICommandSession session)
	{
		using (((IParameterBinder)session).BeginObject())
		{
			if (!string.IsNullOrEmpty(GetLabel()))
			{
                ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582797526), GetLabel());
			}
			((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582810825));
			// The owner goes in as a nested object, so Write needs an owner set before it is
			// called.
			WriteOwner(session);
			// This binding is added only when the owner is a UserModel and some entry is named
			// like the allow-all policy.
			if (GetOwner() is UserModel && ContainsKeyNamed(AllowAllPolicy.GetInstance().GetName()))
			{
                ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582811037), StringTable2.Get(-582811018));
			}
            ((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582811067));
			WriteEntries(session);
		}
	}
}
