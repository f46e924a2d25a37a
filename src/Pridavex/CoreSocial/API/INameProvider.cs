/// <summary>
/// Adds a Summary string to IIdentity's name and satisfaction checks.
/// </summary>
internal interface INameProvider : IIdentity
{
	string Summary();
}
