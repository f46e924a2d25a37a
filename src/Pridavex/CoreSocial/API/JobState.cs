/// <summary>
/// Job lifecycle: waiting, executing, cancelling, then one of three finished outcomes.
/// </summary>
internal enum JobState
{
	Waiting,
	Executing,
	Cancelling,
	FinishedWithSuccess,
	FinishedWithFailure,
	FinishedWithCancel
}
