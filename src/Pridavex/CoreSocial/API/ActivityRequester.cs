/*
 * Runs a paged ExecuteTask for a RecordId mode and keeps the ActivityEntry array that the base
 * class loads from its results. LinkEntity builds the task and hands it off. OnStart records the
 * task's mode, LoadBindings stores the converted list, and OnSucceeded raises the link-changed
 * event.
 */
using System;
using System.Collections;

internal sealed class ActivityRequester : ScopedItemBase, INotifier, IDisposableState, IEntityNotifier
{
	private EventHandler<ContextArgs<IEntityNotifier>> linkChanged;

	private ActivityEntry[] entries;
	private RecordId mode;

	public ActivityRequester(WelmeVanPlatform platform)
		: base(platform)
	{
	}

	public void AddLinkChangedHandler(EventHandler<ContextArgs<IEntityNotifier>> handler)
	{
		this.linkChanged += handler;
	}

	public void RemoveLinkChangedHandler(EventHandler<ContextArgs<IEntityNotifier>> handler)
	{
		this.linkChanged -= handler;
	}

	public ActivityEntry[] Bindings()
	{
		return this.entries;
	}

	private void SetBindings(ActivityEntry[] entries)
	{
		this.entries = entries;
	}

	protected override NamedObject[] GetBindingItems()
	{
		return this.Bindings();
	}

	public RecordId GetMode()
	{
		return this.mode;
	}

	private void SetMode(RecordId mode)
	{
		this.mode = mode;
	}

	protected override void LoadBindings(IList items)
	{
		this.SetBindings(ScopedItemBase.ToArrayFromList<ActivityEntry>(items));
	}

	/// <summary>
	/// Requires request to be an ExecuteTask; any other request type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	protected override void OnStart(RequestBase request, ApiError error)
	{
		base.OnStart(request, error);
		ExecuteTask task = (ExecuteTask)request;
		this.SetMode(task.GetMode());
	}

	protected override void OnSucceeded(ContextArgs<INotifier> args)
	{
		base.OnSucceeded(args);
		this.Raise<IEntityNotifier>(this.linkChanged);
	}

	public void LinkEntity(RecordId mode, uint ui)
	{
		// A zero count selects the default page size, so LinkEntity(mode, 0) requests LongRange(0,
		// 25).
		if (ui == 0)
		{
			ui = 25u;
		}
		// Only BEZ_BEA_UMKREIS passes a request context and only BEZ_BEA_ZAHLEN passes the current
		// user; every other mode sends both as null.
		PackageInfo context = mode == RecordId.BEZ_BEA_UMKREIS ? base.Cancel().GetRequestContext() : null;
		UserModel user = mode == RecordId.BEZ_BEA_ZAHLEN ? base.Cancel().GetSession().GetCurrentUser() : null;
		ExecuteTask task = new ExecuteTask(context, user, mode, new LongRange(0, ui), base.Cancel().GetConnection());
		this.CancelOperation(task);
	}
}
