/*
 * Network signal contract: explicit add_/remove_NetworkAddressChanged methods taking
 * ContextEventArgs handlers, plus IsNetworkAvailable.
 */
using System;
using System.Runtime.CompilerServices;
internal interface IUserSignal
{
	[MethodImpl(MethodImplOptions.Synchronized)]
	void add_NetworkAddressChanged(EventHandler<ContextEventArgs> handler);

	[MethodImpl(MethodImplOptions.Synchronized)]
	void remove_NetworkAddressChanged(EventHandler<ContextEventArgs> handler);

	bool IsNetworkAvailable();
}
