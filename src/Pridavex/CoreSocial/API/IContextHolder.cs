/// <summary>
/// Holds a PaymentRecord as the current context, which can be read, replaced, released or disposed.
/// </summary>
internal interface IContextHolder
{
	PaymentRecord GetContext();

	void SetContext(PaymentRecord record);

	void ReleaseContext(PaymentRecord record);

	void DisposeContext();
}
