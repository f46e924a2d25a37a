/// <summary>
/// Identity contract: a name and whether it is satisfied.
/// </summary>
internal interface IIdentity
{
	string GetName();

	bool IsSatisfied();
}
