/// <summary>
/// Two views: open, or history.
/// </summary>
internal enum ViewMode
{
	Open,
	History
}
