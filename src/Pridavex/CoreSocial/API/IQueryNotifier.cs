/// <summary>
/// Query notifier that resolves an IIdentity from Credentials or returns the current one, fetches
/// AccessRuleCollection results by subject, names, users or credentials, and submits rules back.
/// </summary>
internal interface IQueryNotifier : INotifier
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddQueryCompletedHandler(System.EventHandler<ContextArgs<IQueryNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveQueryCompletedHandler(System.EventHandler<ContextArgs<IQueryNotifier>> handler);

	IIdentity QueryIdentity(Credentials credentials);

	IIdentity GetCurrentIdentity();

	/// <summary>
	/// Broadest identity-based overload: subject, name, identity and users; the narrower overloads
	/// drop some of these.
	/// </summary>
	AccessRuleCollection QueryRules(IDescribable subject, string name, IIdentity identity, UserModel[] users);

	AccessRuleCollection QueryRules(IDescribable subject, string name, Credentials credentials, UserModel user, UserModel[] users);

	AccessRuleCollection QueryRules(IDescribable subject, string name, Credentials credentials);

	AccessRuleCollection QueryRules(string[] names);

	AccessRuleCollection QueryRules(string name, UserModel[] users);

	AccessRuleCollection QueryRules(UserModel[] users);

	AccessRuleCollection QueryRules(string name, UserModel user);

	/// <summary>
	/// Takes the same collection type that the QueryRules overloads return.
	/// </summary>
	void SubmitRules(AccessRuleCollection rules);
}
