/*
 * Stream notifier that writes out a ResourceEntry, optionally under a name, with a stream-opened
 * handler pair.
 */
using System;


internal interface IStreamNotifier : INotifier, IDisposableState
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddStreamOpenedHandler(System.EventHandler<ContextArgs<IStreamNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveStreamOpenedHandler(System.EventHandler<ContextArgs<IStreamNotifier>> handler);

	void WriteStream(ResourceEntry entry);

	/// <summary>
	/// Adds a name to WriteStream(entry); the one-argument form gives none.
	/// </summary>
	void WriteStream(ResourceEntry entry, string name);
}
