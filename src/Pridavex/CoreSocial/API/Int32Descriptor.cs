/// <summary>
/// Value factory in Int32 mode; WriteRaw reads JSON text through NumberReader.ReadInt.
/// </summary>
internal sealed class Int32Descriptor : ValueFactory
{
	internal Int32Descriptor() : base(NumericMode.AsInt32)
	{
	}

	public override object WriteRaw(string jsonValue)
	{
		return NumberReader.ReadInt(this, jsonValue);
	}
}
