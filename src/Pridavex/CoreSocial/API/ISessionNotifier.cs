/*
 * Session notifier that opens a session by name or for a UserModel, closes or resets it, and has
 * handler pairs for opened and reset.
 */
using System;


internal interface ISessionNotifier : INotifier, IDisposableState
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddSessionOpenedHandler(System.EventHandler<ContextArgs<ISessionNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveSessionOpenedHandler(System.EventHandler<ContextArgs<ISessionNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddSessionResetHandler(System.EventHandler<ContextArgs<ISessionNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveSessionResetHandler(System.EventHandler<ContextArgs<ISessionNotifier>> handler);

	/// <summary>
	/// Only the name overload returns a value, an ArchiveItem; opening for a user returns void.
	/// </summary>
	ArchiveItem OpenSession(string name);

	void CloseSession();

	void OpenSession(UserModel user);

	/// <summary>
	/// Reset has a matching handler pair; CloseSession has no close-specific pair here.
	/// </summary>
	void ResetSession();
}
