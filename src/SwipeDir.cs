/// <summary>
/// Swipe directions plus Middle and None; the default value 0 is Up, not None.
/// </summary>
public enum SwipeDir
{
    Up,
    Down,
    Left,
    Right,
    Middle,
    None
}
