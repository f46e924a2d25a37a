/// <summary>
/// Kind of a record value: array, dictionary, or one of six scalars.
/// </summary>
internal enum ValueKind
{
	Array,
	Dictionary,
	String,
	Binary,
	DateTime,
	IntegerNumber,
	FloatingNumber,
	Boolean
}
