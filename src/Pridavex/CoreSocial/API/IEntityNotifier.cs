/// <summary>
/// Notifier with its own link-changed handler pair; LinkEntity takes a RecordId and an unsigned
/// index.
/// </summary>
internal interface IEntityNotifier : INotifier, IDisposableState
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddLinkChangedHandler(System.EventHandler<ContextArgs<IEntityNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveLinkChangedHandler(System.EventHandler<ContextArgs<IEntityNotifier>> handler);

	void LinkEntity(RecordId id, uint index);
}
