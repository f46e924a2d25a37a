/// <summary>
/// G_Data中最后一次写入的数据类型
/// </summary>
public enum G_ValueType
{
	Int,
	Float,
	String
}
