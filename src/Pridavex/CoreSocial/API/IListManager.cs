/*
 * Contract for a manager of IRecordNode items and queued actions. Items and actions are added
 * singly or as a range, Post, PostItem and Clear each take a state object, and Stop and
 * StopWithReason take a wait flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
internal interface IListManager
{
	/// <summary>
	/// SubscribeFailed and UnsubscribeFailed are overloaded only by handler type, so an untyped
	/// lambda may be ambiguous among the three; pass a typed EventHandler.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	void SubscribeFailed(EventHandler<ItemEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void UnsubscribeFailed(EventHandler<ItemEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void SubscribeFailed(EventHandler<RunnerStateEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void UnsubscribeFailed(EventHandler<RunnerStateEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void SubscribeFailed(EventHandler<OperationFailure> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void UnsubscribeFailed(EventHandler<OperationFailure> handler);

	void AddItem(IRecordNode item);

	void AddAction(Action<IListManager> action);

	void AddRange(IEnumerable<IRecordNode> items);

	void Post(object state);

	void PostItem(IRecordNode item, object state);

	void Clear(object state);

	void Stop(bool wait);

	void StopWithReason(bool wait, object reason);
}
