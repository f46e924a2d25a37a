using System;
using System.Runtime.CompilerServices;
/// <summary>
/// Raises an event when the network address changes, and reports whether the network is available.
/// </summary>
internal interface IUserSignal
{
	event EventHandler<ContextEventArgs> NetworkAddressChanged;

	bool IsNetworkAvailable { get; }
}
