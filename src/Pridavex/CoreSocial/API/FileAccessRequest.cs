/*
 * Runs an OpenFileTask and keeps the CacheEntry array that the base class loads from its results,
 * along with the view mode and limit of the request that produced them. Every Open and OpenFile
 * overload funnels into the four-argument Open, which fills in missing values and hands the task
 * to CancelOperation. OnStart copies the task's mode and limit, and OnSucceeded raises the
 * file-changed event after the base handling.
 */
using System;
using System.Collections;

internal sealed class FileAccessRequest : ScopedItemBase, INotifier, IDisposableState, IFileNotifier
{
	private EventHandler<ContextArgs<IFileNotifier>> fileChanged;

	private CacheEntry[] files;
	private ViewMode mode;
	private uint timeout;

	public FileAccessRequest(WelmeVanPlatform platform)
		: base(platform)
	{
	}

	public void AddFileChangedHandler(EventHandler<ContextArgs<IFileNotifier>> handler)
	{
		this.fileChanged += handler;
	}

	public void RemoveFileChangedHandler(EventHandler<ContextArgs<IFileNotifier>> handler)
	{
		this.fileChanged -= handler;
	}

	public CacheEntry[] Files() 
	{
		return this.files;
	}

	private void SetFiles(CacheEntry[] files)
	{
		this.files = files;
	}

	protected override NamedObject[] GetBindingItems()
	{
		return this.Files();
	}

	public ViewMode GetMode() 
	{
		return this.mode;
	}

	private void SetMode(ViewMode mode)
	{
		this.mode = mode;
	}

	public uint Timeout()
	{
		return this.timeout;
	}

	private void SetTimeout(uint uiValue)
	{
		this.timeout = uiValue;
	}

	protected override void LoadBindings(IList items)
	{
		this.SetFiles(ScopedItemBase.ToArrayFromList<CacheEntry>(items));
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		base.OnStart(request, error);
		// With no request the state falls back to ViewMode.Open and a limit of uint.MaxValue, the
		// same limit the overloads without uiValue pass.
		if (request != null)
		{
			OpenFileTask task = (OpenFileTask)request;
			this.SetMode(task.GetMode());
			this.SetTimeout(task.GetLimit());
		}
		else
		{
			this.SetMode(ViewMode.Open);
			this.SetTimeout(uint.MaxValue);
		}
	}

	protected override void OnSucceeded(ContextArgs<INotifier> args)
	{
		base.OnSucceeded(args);
		this.Raise<IFileNotifier>(this.fileChanged);
	}

	public void OpenFile(ViewMode mode)
	{
		// uint.MaxValue is the default limit for overloads without uiValue; a null user and
		// context are filled in by the full Open.
		this.Open(mode, uint.MaxValue, null, null);
	}

	public void Open(ViewMode mode, uint uiValue)
	{
		this.Open(mode, uiValue, null, null);
	}

	public void OpenFile(ViewMode mode, PackageInfo context)
	{
		this.Open(mode, uint.MaxValue, null, context);
	}

	public void Open(ViewMode mode, uint uiValue, PackageInfo context)
	{
		this.Open(mode, uiValue, null, context);
	}

	public void Open(ViewMode mode, UserModel user)
	{
		this.Open(mode, uint.MaxValue, user, null);
	}

	public void Open(ViewMode mode, UserModel user, PackageInfo context)
	{
		this.Open(mode, uint.MaxValue, user, context);
	}

	public void Open(ViewMode mode, uint uiValue, UserModel user, PackageInfo context)
	{
		// A null user or context falls back to the current user and request context obtained
		// through base.Cancel().
		if (user == null)
		{
			user = base.Cancel().GetCurrentUser();
		}
		if (context == null)
		{
			context = base.Cancel().GetRequestContext();
		}
		OpenFileTask task = new OpenFileTask(context, user, mode, uiValue, base.Cancel().GetConnection());
		this.CancelOperation(task);
	}
}
