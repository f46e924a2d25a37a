/// <summary>
/// Names numeric representations: Default, Int32, Int64, double or decimal.
/// </summary>
internal enum NumericMode
{
    Default = 0,
    AsInt32 = 1,
    AsInt64 = 2,
    AsDouble = 3,
    AsDecimal = 4,
}
