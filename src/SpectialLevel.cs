/// <summary>
/// Names special level numbers; 无尽关 is level 32.
/// </summary>
public enum SpectialLevel
{
    无尽关 = 32,
}
