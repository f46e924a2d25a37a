/*
 * Filter notifier that answers, for a StoredCookie, whether it is accepted or rejected, with a
 * filter-changed handler pair.
 */
using System;


internal interface IFilterNotifier : INotifier, IDisposableState
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddFilterChangedHandler(EventHandler<ContextArgs<IFilterNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveFilterChangedHandler(EventHandler<ContextArgs<IFilterNotifier>> handler);

	/// <summary>
	/// Accept and Reject are separate bool queries; nothing here makes one the negation of the
	/// other.
	/// </summary>
	bool Accept(StoredCookie cookie);

	bool Reject(StoredCookie cookie);
}
