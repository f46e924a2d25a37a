/// <summary>
/// Each Write returns the writer's representation of the value. WriteRaw takes text that is already
/// JSON.
/// </summary>
internal interface IJsonWriter
{
	NumericMode __nf23cfb8daff31c90a2040764();

	object __nf23cfb8daff31c90a2040764(System.Collections.Generic.List<object> list);

	object __nf23cfb8daff31c90a2040764(System.Collections.Generic.Dictionary<string, object> dictionary);

	object __nf23cfb8daff31c90a2040764(LabeledValue value);

	object __nf23cfb8daff31c90a2040764(string value);

	object WriteRaw(string json);

	object __nf23cfb8daff31c90a2040764(int value);

	object __nf23cfb8daff31c90a2040764(long value);

	object __nf23cfb8daff31c90a2040764(ulong value);

	object __nf23cfb8daff31c90a2040764(double value);

	object __nf23cfb8daff31c90a2040764(decimal value);
}
