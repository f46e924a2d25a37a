/// <summary>
/// Kinds of JSON token: none, object, array, or member value.
/// </summary>
internal enum JsonTokenKind
{
	Nothing,
	Object,
	Array,
	MemberValue
}
