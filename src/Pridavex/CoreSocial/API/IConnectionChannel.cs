/*
 * Connection channel contract with four events that share ConnectionArgs, for connect, connect
 * failure, disconnect and data failure. Connect, Open and OpenWithToken each take a force flag,
 * Timeout is settable, and Dispose comes from IDisposable.
 */
using System;
internal interface IConnectionChannel : IDisposable
{
	event EventHandler<ConnectionArgs> Connected;

	event EventHandler<ConnectionArgs> ConnectionFailed;

	event EventHandler<ConnectionArgs> Disconnected;

	event EventHandler<ConnectionArgs> DataFailed;

	void Connect(PackageInfo package, bool force);

	void SetAutoReconnect(bool enabled);

	void Open(RequestBase request, bool force);

	void OpenWithToken(RequestBase request, string token, bool force);

	void Cancel();

	void AbandonConnection();

	string ClientID
	{
		get;
	}

	int Timeout
	{
		get;
		set;
	}
}
