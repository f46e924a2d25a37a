sealed class DoubleValueFactory : ValueFactory
{
  internal DoubleValueFactory()
    : base(NumericMode.AsDouble)
  {
  }

  public override object WriteRaw(string value)
  {
    return NumberReader.ReadDouble(this, value);
  }
}
