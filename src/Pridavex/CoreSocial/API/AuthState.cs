/// <summary>
/// Authentication stages, numbered 0 (Initialized) through 6 (Cancelled) in declared order.
/// </summary>
internal enum AuthState
{
	Initialized,
	Started,
	Authenticating,
	Authenticated,
	Success,
	Failed,
	Cancelled
}
