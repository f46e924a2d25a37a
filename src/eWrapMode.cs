/// <summary>
/// Wrap modes ONCE 0 and LOOP 1, the same values SpawnWrapMode gives its members.
/// </summary>
public enum eWrapMode
{
    ONCE,
    LOOP
}
