/// <summary>
/// Phases None, In, Slow, Out and Normal take values 0 to 4, with None as the default.
/// </summary>
public enum ThrowSlowState
{
    None,
    In,
    Slow,
    Out,
    Normal
}
