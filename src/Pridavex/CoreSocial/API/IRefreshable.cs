/// <summary>
/// Single-method contract for objects that can be told to refresh.
/// </summary>
internal interface IRefreshable
{
	void Refresh();
}
