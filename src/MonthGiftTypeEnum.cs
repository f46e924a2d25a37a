/// <summary>
/// Kinds of monthly gift, where zero means none and two named alternatives follow.
/// </summary>
public enum MonthGiftTypeEnum
{
	无 = 0,
	电信 = 1,
	联通 = 2
}
