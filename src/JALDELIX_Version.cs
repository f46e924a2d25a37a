/// <summary>
/// Holds compile-time build constants: a numeric version, a channel tag, a description and an
/// integer flag.
/// </summary>
public class JALDELIX_Version
{
	public const int version = 0;
	public const string channel = "CN";
	public const string desc = "所有平台广告入口， GP的所有功能集合";
	public const int unity = 1;
}
