/// <summary>
/// Turns a raw double amount into a Money value.
/// </summary>
internal interface IValueConverter
{
	Money[] GetAvailableMoneyTiers();

	string GetProfileKey();

	Money ConvertToMeasurement(double amount);
}
