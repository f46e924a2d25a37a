/*
 * Player notifier that plays a ResourceEntry from an int position and reports to a given
 * IChangeNotifier, with handler pairs for state change, error and end of playback. State change
 * has a second pair typed EventHandler<ResponseEventArgs3>. Unlike several siblings, it does not
 * extend IDisposableState.
 */
using System;


internal interface IPlayerNotifier : INotifier
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddPlayerStateChangedHandler(System.EventHandler<ContextArgs<IPlayerNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemovePlayerStateChangedHandler(System.EventHandler<ContextArgs<IPlayerNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddPlayerErrorHandler(System.EventHandler<ContextArgs<IPlayerNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemovePlayerErrorHandler(System.EventHandler<ContextArgs<IPlayerNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddPlayerEndedHandler(System.EventHandler<ContextArgs<IPlayerNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemovePlayerEndedHandler(System.EventHandler<ContextArgs<IPlayerNotifier>> handler);

	/// <summary>
	/// Overloaded by delegate type: a ResponseEventArgs3 handler reaches this pair, and a
	/// ContextArgs&lt;IPlayerNotifier&gt; handler reaches the pair above.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddPlayerStateChangedHandler(System.EventHandler<ResponseEventArgs3> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemovePlayerStateChangedHandler(System.EventHandler<ResponseEventArgs3> handler);

	/// <summary>
	/// position is a signed int; the IChangeNotifier is supplied on each call.
	/// </summary>
	void PlayMedia(ResourceEntry entry, int position, IChangeNotifier notifier);
}
