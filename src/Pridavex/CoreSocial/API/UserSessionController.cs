/*
 * Keeps the current user's DeviceInfo for a platform session and runs load, authenticate and
 * switch-user tasks, reporting their success through three handler lists. Each public operation
 * builds a task from the request context, session device and connection that base.Cancel()
 * returns, subscribes a private callback, and passes the task to CancelOperation. The callbacks
 * and OnStart write the shared currentUser field and may update or clear the session device when
 * returned credentials carry the session device's identifier.
 */
using System;
using System.Runtime.CompilerServices;
using Pridavex.CoreSocial.API.Model;

internal sealed class UserSessionController : ControllerBase, IObservableRequest, INotifier
{
	private EventHandler<ContextArgs<IObservableRequest>> completedHandlers;

	private EventHandler<ContextArgs<IObservableRequest>> failedHandlers;

	private EventHandler<ContextArgs<IObservableRequest>> cancelledHandlers;

	/// <summary>
	/// Set by the constructor, OnStart and OnAuthenticated; becomes null when a task returns no
	/// credentials or OnStart gets a null request.
	/// </summary>
	private DeviceInfo currentUser;

	/// <summary>
	/// Each add/remove method locks the instance and replaces its list: Combine onto a null list
	/// starts a new one, and removing a handler that is absent leaves the list unchanged.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCompletedHandler2(EventHandler<ContextArgs<IObservableRequest>> handler)
	{
		this.completedHandlers = (EventHandler<ContextArgs<IObservableRequest>>)Delegate.Combine(this.completedHandlers, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCompletedHandler(EventHandler<ContextArgs<IObservableRequest>> handler)
	{
		this.completedHandlers = (EventHandler<ContextArgs<IObservableRequest>>)Delegate.Remove(this.completedHandlers, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddFailedHandler(EventHandler<ContextArgs<IObservableRequest>> handler)
	{
		this.failedHandlers = (EventHandler<ContextArgs<IObservableRequest>>)Delegate.Combine(this.failedHandlers, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveFailedHandler(EventHandler<ContextArgs<IObservableRequest>> handler)
	{
		this.failedHandlers = (EventHandler<ContextArgs<IObservableRequest>>)Delegate.Remove(this.failedHandlers, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCancelledHandler(EventHandler<ContextArgs<IObservableRequest>> handler)
	{
		this.cancelledHandlers = (EventHandler<ContextArgs<IObservableRequest>>)Delegate.Combine(this.cancelledHandlers, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCancelledHandler(EventHandler<ContextArgs<IObservableRequest>> handler)
	{
		this.cancelledHandlers = (EventHandler<ContextArgs<IObservableRequest>>)Delegate.Remove(this.cancelledHandlers, handler);
	}

	public DeviceInfo CurrentUser
	{
		get
		{
			return this.currentUser;
		}
	}

	public UserSessionController(WelmeVanPlatform platform)
		: base(platform)
	{
		// Starts from the device already held by the platform's session.
		this.SetCurrentUser(platform.GetSession().GetDevice());
	}

	private void SetCurrentUser(DeviceInfo user)
	{
		this.currentUser = user;
	}

	protected override void OnStart(RequestBase request, ApiError error)
	{
		// A null request casts to null and takes the else branch; a request of any other type
		// throws InvalidCastException here.
		AuthenticationTask task = (AuthenticationTask)request;
		if (task != null)
		{
			// Prefers the returned credentials and falls back to the task's endpoint when there
			// are none.
			this.SetCurrentUser(((task.GetCredentials() != null) ? task.GetCredentials() : task.GetEndpoint()));
			// The session is only touched when the credentials carry the same identifier as the
			// session's device.
			if (task.GetCredentials() != null && base.Cancel().GetSession().GetDevice().MatchesIdentifier(task.GetCredentials().GetIdentifier()))
			{
				// A freed device clears the whole session; any other state replaces the stored
				// device with the fresh credentials.
				if (task.GetCredentials().GetState() == DeviceState.Freed)
				{
					base.Cancel().ClearSession();
				}
				else
				{
					base.Cancel().GetSession().UpdateDevice(task.GetCredentials());
				}
			}
		}
		else
		{
			this.SetCurrentUser(null);
		}
	}

	public void LoadUser()
	{
		RequiredTask task = new RequiredTask(base.Cancel().GetRequestContext(), base.Cancel().GetSession().GetDevice(), base.Cancel().GetConnection());
		task.AddSucceededHandler(this.OnUserLoaded);
		base.CancelOperation(task);
	}

	private void OnUserLoaded(object sender, TaskStatusEventArgs args)
	{
		// Raises the handlers registered through AddCompletedHandler2.
		base.Raise<IObservableRequest>(this.completedHandlers);
	}

	public void SwitchUser()
	{
		this.SwitchUser(null);
	}

	public void SwitchUser(DeviceInfo profile)
	{
		if (profile == null)
		{
			profile = base.Cancel().GetSession().GetDevice();
		}
		// Example: calling with no profile checks the session's own device; a profile without an
		// identifier, or with a different one, is rejected before any task is built.
		if (!profile.HasIdentifier())
		{
			throw new ArgumentException("profile is not an own profile");
		}
		if (!base.Cancel().GetSession().GetDevice().MatchesIdentifier(profile.GetIdentifier()))
		{
			throw new ArgumentOutOfRangeException("profile can not take over device");
		}
		AuthenticationTask authentication = new AuthenticationTask(base.Cancel().GetRequestContext(), base.Cancel().GetSession().GetDevice(), base.Cancel().GetConnection());
		FallbackTask fallback = new FallbackTask(base.Cancel().GetRequestContext(), base.Cancel().GetSession().GetDevice(), profile, base.Cancel().GetConnection());
		authentication.AddSucceededHandler(this.OnAuthenticated);
		// The authentication task is attached as a child of the fallback task; OnAuthenticated is
		// subscribed on the child and OnUserSwitched on the parent.
		fallback.AddChild(authentication);
		fallback.AddSucceededHandler(this.OnUserSwitched);
		base.CancelOperation(fallback);
	}

	private void OnUserSwitched(object sender, TaskStatusEventArgs args)
	{
		// Raises the handlers registered through AddFailedHandler.
		base.Raise<IObservableRequest>(this.failedHandlers);
	}

	private void OnAuthenticated(object sender, TaskStatusEventArgs args)
	{
		// Does nothing until the task reports finished, then unsubscribes itself so later
		// notifications from the same task are not handled again.
		if (args.IsFinished())
		{
			AuthenticationTask task = (AuthenticationTask)args.GetState();
			task.RemoveSucceededHandler(this.OnAuthenticated);
			if (task.GetCredentials() != null && base.Cancel().GetSession().GetDevice().MatchesIdentifier(task.GetCredentials().GetIdentifier()))
			{
				base.Cancel().GetSession().UpdateDevice(task.GetCredentials());
			}
			// Runs even when the identifiers differ, so currentUser can become another profile or
			// null while the session device stays unchanged.
			this.SetCurrentUser(task.GetCredentials());
		}
	}

	public void Authenticate()
	{
		AuthenticationTask task = new AuthenticationTask(base.Cancel().GetRequestContext(), base.Cancel().GetSession().GetDevice(), base.Cancel().GetConnection());
		task.AddSucceededHandler(this.OnAuthenticationDone);
		base.CancelOperation(task);
	}

	private void OnAuthenticationDone(object sender, TaskStatusEventArgs args)
	{
		// Raises the handlers registered through AddCancelledHandler.
		base.Raise<IObservableRequest>(this.cancelledHandlers);
	}
}
