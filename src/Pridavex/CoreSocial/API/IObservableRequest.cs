/*
 * Request contract built on INotifier, with three add and remove pairs for completed, failed and
 * cancelled handlers, all using ContextArgs<IObservableRequest>, plus SwitchUser, Submit and
 * Abort. The completed pair has mismatched names: add with AddCompletedHandler2, remove with
 * RemoveCompletedHandler.
 */
using System;
using System.Runtime.CompilerServices;
internal interface IObservableRequest : INotifier
{
	[MethodImpl(MethodImplOptions.Synchronized)]
	void AddCompletedHandler2(EventHandler<ContextArgs<IObservableRequest>> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void RemoveCompletedHandler(EventHandler<ContextArgs<IObservableRequest>> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void AddFailedHandler(EventHandler<ContextArgs<IObservableRequest>> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void RemoveFailedHandler(EventHandler<ContextArgs<IObservableRequest>> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void AddCancelledHandler(EventHandler<ContextArgs<IObservableRequest>> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void RemoveCancelledHandler(EventHandler<ContextArgs<IObservableRequest>> handler);

	void SwitchUser(DeviceInfo device);

	void Submit();

	void Abort();
}
