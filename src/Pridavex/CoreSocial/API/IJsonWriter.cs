/// <summary>
/// JSON writer contract with one Write overload per value type, each returning object, plus
/// WriteRaw taking a JSON string and GetNumericMode.
/// </summary>
internal interface IJsonWriter
{
	NumericMode GetNumericMode();

	object Write(System.Collections.Generic.List<object> list);

	object Write(System.Collections.Generic.Dictionary<string, object> dictionary);

	object Write(LabeledValue value);

	object Write(string value);

	object WriteRaw(string json);

	object Write(int value);

	object Write(long value);

	object Write(ulong value);

	object Write(double value);

	object Write(decimal value);
}
