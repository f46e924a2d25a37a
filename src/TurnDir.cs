/// <summary>
/// Turn direction with None as 0, Left as 1 and Right as 2.
/// </summary>
public enum TurnDir
{
    None,
    Left,
    Right,
}
