/// <summary>
/// Outcome of a step: finish with success or failure, or continue.
/// </summary>
internal enum StepResult
{
	FinishWithSuccess,
	FinishWithFailure,
	Continue
}
