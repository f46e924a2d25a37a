/// <summary>
/// Three levels of detail: minimal, detailed, or context only.
/// </summary>
internal enum DetailLevel
{
	Minimal,
	Detailed,
	ContextOnly
}
