/*
 * Request notifier that sends a request for a LongRange, optionally narrowed by a GameListFilter,
 * a UserModel or both, with a request-completed handler pair.
 */
using System;


internal interface IRequestNotifier : INotifier, IDisposableState, IEventSource
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddRequestCompletedHandler(System.EventHandler<ContextArgs<IRequestNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveRequestCompletedHandler(System.EventHandler<ContextArgs<IRequestNotifier>> handler);

	/// <summary>
	/// The four overloads cover every combination of filter and user; range is required in all of
	/// them.
	/// </summary>
	void SendRequest(LongRange range);

	void SendRequest(LongRange range, GameListFilter filter);

	void SendRequest(LongRange range, UserModel user);

	void SendRequest(LongRange range, GameListFilter filter, UserModel user);

}
