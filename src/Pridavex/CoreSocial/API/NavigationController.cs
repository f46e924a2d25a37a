/*
 * Tracks the location and page set of the latest navigation task and raises a flag-changed event
 * after success. Every public navigation method ends in LoadLocation. LoadLocation builds a
 * TargetedTask from the location, the current user and the connection, and passes it to
 * CancelOperation. OnStart then records the task's target, or its source when there is no target,
 * plus the page of an AchievementListRequest; a null request clears both.
 */
using System;

internal sealed class NavigationController : ControllerBase, INotifier, IFlagNotifier
{
	private EventHandler<ContextArgs<IFlagNotifier>> flagChanged;

	private PackageInfo currentLocation;

	private PageSet currentPage;

    public NavigationController(WelmeVanPlatform platform) : base(platform)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void AddFlagChangedHandler(EventHandler<ContextArgs<IFlagNotifier>> handler)
	{
		// Synchronized methods lock this instance, so concurrent adds and removes cannot lose a
		// handler.
		flagChanged = (EventHandler<ContextArgs<IFlagNotifier>>)System.Delegate.Combine(flagChanged, handler);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void RemoveFlagChangedHandler(EventHandler<ContextArgs<IFlagNotifier>> handler)
	{
		flagChanged = (EventHandler<ContextArgs<IFlagNotifier>>)System.Delegate.Remove(flagChanged, handler);
	}

    [System.Runtime.CompilerServices.SpecialName]
	public PackageInfo GetCurrentLocation()
	{
		return currentLocation;
	}

	private void SetCurrentLocation(PackageInfo location)
	{
		currentLocation = location;
	}

	public PageSet GetCurrentPage()
	{
		return currentPage;
	}

	private void SetCurrentPage(PageSet page)
	{
		currentPage = page;
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		if (request != null)
		{
			TargetedTask task = (TargetedTask)request;
			// The target wins, and the source is used only when the target is null.
			SetCurrentLocation(task.GetTarget() ?? task.GetSource());
			AchievementListRequest listRequest = task as AchievementListRequest;
			if (listRequest != null)
			{
				SetCurrentPage(listRequest.GetAchievementList());
			}
			// For an inverted task with a target, the profile is replaced by a LocalizedAsset
			// wrapping the target and the previous profile.
			if (task.GetTarget() != null && task.IsInverted())
			{
				Cancel().SetProfile(new LocalizedAsset(task.GetTarget(), Cancel().GetProfile()));
			}
		}
		else
		{
			SetCurrentLocation(null);
			SetCurrentPage(null);
		}
	}

	protected override void OnSucceeded(ContextArgs<INotifier> args)
	{
		base.OnSucceeded(args);
		// The flag event is raised only after the base success handling has run.
		Raise(flagChanged);
	}

	public void NavigateTo(string name)
	{
		// Navigation by name always starts a task that is not inverted.
		LoadLocation(new PackageInfo(name), false);
	}

	public void SetFlags(ActivityEntry entry)
	{
		if (entry == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582784831));
		}
		// An entry without text is rejected before a PackageInfo is built from its text.
		if (!entry.HasText())
		{
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582784831));
		}
		LoadLocation(new PackageInfo(entry.Text()), false);
	}

	public void SetFlags(PackageInfo location)
	{
		// A null location means the current profile. The task is inverted exactly when the
		// profile's NameEquals matches the location's name.
		if (location == null)
		{
			location = Cancel().GetProfile();
		}
		if (!location.HasName())
		{
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582807146));
		}
		LoadLocation(location, Cancel().GetProfile().NameEquals(location.GetName()));
	}

	private void LoadLocation(PackageInfo location, bool inverted)
	{
		if (location == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582807146));
		}
		TargetedTask task = new TargetedTask(location, Cancel().GetUser(), inverted, Cancel().GetConnection());
		CancelOperation(task);
	}

	public void SetFlag()
	{
		// The parameterless overload loads the current profile with inverted set to true.
		SetFlag(true);
	}

	public void SetFlag(bool inverted)
	{
		LoadLocation(Cancel().GetProfile(), inverted);
	}
}
