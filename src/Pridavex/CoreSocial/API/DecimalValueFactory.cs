sealed class DecimalValueFactory : ValueFactory
{
  internal DecimalValueFactory()
    : base(NumericMode.AsDecimal)
  {
  }

  public override object WriteRaw(string value)
  {
    return NumberReader.ReadDecimal(this, value);
  }
}
