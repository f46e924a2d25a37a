/*
 * Builds AccessRuleCollection objects with various owners, labels and identities, and submits them
 * as a PurchaseOperation. Every builder starts from CreateRules, sets an owner (many builders fall
 * back to the session game), and adds identity/user pairs. Submit rejects collections that are
 * null, empty or have no owner, then passes a Copy() to CancelOperation. OnStart reads the payment
 * book back from the operation, and OnSucceeded raises queryCompleted.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class StoreQueryFactory : ControllerBase, INotifier, IQueryNotifier
{
	private EventHandler<ContextArgs<IQueryNotifier>> queryCompleted;
	private AccessRuleCollection paymentBook;
	public StoreQueryFactory(WelmeVanPlatform platform)
		: base(platform)
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddQueryCompletedHandler(EventHandler<ContextArgs<IQueryNotifier>> handler)
	{
		queryCompleted = (EventHandler<ContextArgs<IQueryNotifier>>)Delegate.Combine(queryCompleted, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveQueryCompletedHandler(EventHandler<ContextArgs<IQueryNotifier>> handler)
	{
		queryCompleted = (EventHandler<ContextArgs<IQueryNotifier>>)Delegate.Remove(queryCompleted, handler);
	}

	public AccessRuleCollection PaymentBook()
	{
		return paymentBook;
	}

	private void SetPaymentBook(AccessRuleCollection value)
	{
		paymentBook = value;
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		// Expects the running request to be a PurchaseOperation and stores its payment book for
		// PaymentBook to return.
		PurchaseOperation operation = (PurchaseOperation)request;
		SetPaymentBook(operation.GetPaymentBook());
	}

	protected override void OnSucceeded(ContextArgs<INotifier> args)
	{
		base.OnSucceeded(args);
		Raise<IQueryNotifier>(this.queryCompleted);
	}

	public IDescribable CreateTrueRule()
	{
		return new BoolFlagRule(true);
	}

	public IDescribable CreateFalseRule()
	{
		return new BoolFlagRule(false);
	}

	public IIdentity DefaultIdentity()
	{
		return TrueCondition.GetInstance();
	}

	public IIdentity IdentityFor(Credentials credentials)
	{
		return Cancel().GetIdentityProvider().CreateIdentity(credentials);
	}

	public IIdentity FallbackIdentity()
	{
		return AllowAllFallbackPolicy.GetInstance();
	}

	public IIdentity OpenIdentity()
	{
		return AllowAllPolicy.GetInstance();
	}

	public AccessRuleCollection CreateRules()
	{
		return new AccessRuleCollection(true);
	}

	public AccessRuleCollection BuildRules(IDescribable owner, string label, IIdentity identity, params UserModel[] users)
	{
		AccessRuleCollection collection = CreateRules();
		// When no owner is given, the session's game becomes the owner.
		collection.SetOwner(owner ?? Cancel().GetSession().GetGame());
		collection.SetLabel(label);
		collection.Add4(identity, users);
		return collection;
	}

	public AccessRuleCollection BuildRules(IDescribable owner, string label, Credentials credentials, UserModel user, params UserModel[] others)
	{
		AccessRuleCollection collection = CreateRules();
		collection.SetOwner(owner ?? Cancel().GetSession().GetGame());
		collection.SetLabel(label);
		// The primary user is added through Add5 and the others through Add4, and IdentityFor is
		// called once for each, so the identity provider is asked twice.
		collection.Add5(IdentityFor(credentials), user);
		collection.Add4(IdentityFor(credentials), others);
		return collection;
	}

	public AccessRuleCollection BuildRules(IDescribable owner, string label, Credentials credentials)
	{
		AccessRuleCollection collection = CreateRules();
		collection.SetOwner(owner ?? Cancel().GetSession().GetGame());
		collection.SetLabel(label);
		collection.Add4(IdentityFor(credentials), new UserModel[0]);
		return collection;
	}

	public AccessRuleCollection BuildRules(params string[] literals)
	{
		AccessRuleCollection collection = CreateRules();
		// The owner is a true BoolFlagRule here; BuildNegatedRules uses a false one with the same
		// literals.
		collection.SetOwner(CreateTrueRule());
		collection.AddLiterals(literals);
		return collection;
	}

	public AccessRuleCollection BuildNegatedRules(string[] literals)
	{
		AccessRuleCollection collection = CreateRules();
		collection.SetOwner(CreateFalseRule());
		collection.AddLiterals(literals);
		return collection;
	}

	public AccessRuleCollection BuildRules(params UserModel[] users)
	{
		return BuildRules((string)null, users);
	}

	public AccessRuleCollection BuildRules(string label, params UserModel[] users)
	{
		AccessRuleCollection collection = CreateRules();
		// The owner is the request context cast to IDescribable, and the users are added with the
		// fallback identity.
		collection.SetOwner((IDescribable)Cancel().GetRequestContext());
		collection.SetLabel(label);
		collection.Add4(FallbackIdentity(), users);
		return collection;
	}

	/// <summary>
	/// A call with a label and exactly one UserModel binds to this overload rather than the params
	/// one. The user becomes the owner, and the open identity is added with no users.
	/// </summary>
	public AccessRuleCollection BuildRules(string label, UserModel user)
	{
		if (string.IsNullOrEmpty(label))
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582784930), StringTable2.Lookup(-582784981));
		}
		AccessRuleCollection collection = CreateRules();
		collection.SetOwner((IDescribable)user);
		collection.SetLabel(label);
		collection.Add4(OpenIdentity(), new UserModel[0]);
		return collection;
	}

	public void Submit(AccessRuleCollection rules)
	{
		if (rules == null)
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582796982));
		}
		if (rules.Count() == 0)
		{
			throw new ArgumentException(StringTable2.Lookup(-582783004));
		}
		if (rules.GetOwner() == null)
		{
			throw new ArgumentException(StringTable2.Lookup(-582783013));
		}
		// Passes rules.Copy() rather than the caller's collection to the operation.
		PurchaseOperation operation = new PurchaseOperation(Cancel().GetGame(), Cancel().GetUser(), rules.Copy(), Cancel().GetConnection());
		CancelOperation(operation);
	}
}
