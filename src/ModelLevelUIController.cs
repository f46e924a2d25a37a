/// <summary>
/// Keeps one static ModelLevelInterface that any caller can read or replace.
/// </summary>
public class ModelLevelUIController
{
	private static ModelLevelInterface modelLevelImpl;
	
	public static ModelLevelInterface ModelLevelImpl
	{
		get	{ return modelLevelImpl; }
		set	{ modelLevelImpl = value; }
	}
}
