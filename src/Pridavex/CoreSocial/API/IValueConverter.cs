/// <summary>
/// Turns a double amount into a Money value.
/// </summary>
internal interface IValueConverter
{
	Money ConvertToMeasurement(double amount);
}
