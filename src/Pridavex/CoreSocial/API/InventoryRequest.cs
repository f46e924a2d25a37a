/*
 * Loads pages of PackageInfo entries by using the previous/next range logic of RangedRequest.
 * Every SendRequest overload ends in the three-argument form, which fills in the session user when
 * none is given and hands a GameListOperation to CancelOperation. OnStart records the list kind of
 * the running operation in filter. StartLoadWithRange uses that filter to re-send the same kind of
 * list for a new range. OnSucceeded raises requestCompleted.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

internal sealed class InventoryRequest : RangedRequest, INotifier, IDisposableState, IEventSource, IRequestNotifier
{
	/// <summary>
	/// Raised after base success handling; handlers are added and removed under the instance lock.
	/// </summary>
	private EventHandler<ContextArgs<IRequestNotifier>> requestCompleted;
	private PackageInfo[] entries;
	private GameListFilter filter;
	public InventoryRequest(WelmeVanPlatform platform)
		: base(platform)
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRequestCompletedHandler(EventHandler<ContextArgs<IRequestNotifier>> handler)
	{
		requestCompleted = (EventHandler<ContextArgs<IRequestNotifier>>)Delegate.Combine(requestCompleted, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRequestCompletedHandler(EventHandler<ContextArgs<IRequestNotifier>> handler)
	{
		requestCompleted = (EventHandler<ContextArgs<IRequestNotifier>>)Delegate.Remove(requestCompleted, handler);
	}

	public PackageInfo[] Entries()
	{
		return entries;
	}

	private void SetEntries(PackageInfo[] value)
	{
		entries = value;
	}

	protected override NamedObject[] GetBindingItems()
	{
		return Entries();
	}

	public GameListFilter Filter()
	{
		return filter;
	}

	private void SetFilter(GameListFilter value)
	{
		filter = value;
	}

	protected override void LoadBindings(IList items)
	{
		SetEntries(ScopedItemBase.ToArrayFromList<PackageInfo>(items));
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		base.OnStart(request, error);
		if (request != null)
		{
			// The cast requires the request to be a GameListOperation; a null request falls back
			// to All.
			GameListOperation operation = (GameListOperation)request;
			SetFilter(operation.GetListKind());
		}
		else
		{
			SetFilter(GameListFilter.All);
		}
	}

	protected override void OnSucceeded(ContextArgs<INotifier> args)
	{
		base.OnSucceeded(args);
		Raise<IRequestNotifier>(this.requestCompleted);
	}

	protected override void StartLoadWithRange(LongRange range)
	{
		// A user list needs a user, so it goes through the user overload with CurrentUser(). That
		// overload sets UserGames again and validates the user.
		if (Filter() == GameListFilter.UserGames)
		{
			SendRequest(range, CurrentUser());
			return;
		}
		SendRequest(range, Filter());
	}

	public void SendRequest(LongRange range)
	{
		SendRequest(range, GameListFilter.All, (UserModel)null);
	}

	public void SendRequest(LongRange range, GameListFilter listFilter)
	{
		SendRequest(range, listFilter, (UserModel)null);
	}

	public void SendRequest(LongRange range, GameListFilter listFilter, UserModel user)
	{
		if (user == null)
		{
			user = Cancel().GetSession().GetUser();
		}
		GameListOperation operation = new GameListOperation(user, listFilter, range, Cancel().GetConnection());
		CancelOperation(operation);
	}

	public void SendRequest(LongRange range, UserModel user)
	{
		// With no user, the call turns into an All list for the session user instead of a user
		// list.
		if (user == null)
		{
			SendRequest(range, GameListFilter.All, (UserModel)null);
			return;
		}
		// Any user other than the session user must have a name, otherwise ArgumentNullException
		// is thrown. The session user passes even without one.
		if (user != Cancel().GetSession().GetUser() && !user.HasName())
		{
			throw new ArgumentNullException(StringTable2.Lookup(-582795436));
		}
		SendRequest(range, GameListFilter.UserGames, user);
	}
}
