/// <summary>
/// Whether all requirements must be met, or at least one.
/// </summary>
internal enum RequirementMode
{
	RequiresAll,
	RequiresOneOrMore
}
