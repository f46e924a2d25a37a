/// <summary>
/// Positions that open the small-charge push.
/// </summary>
public static class SmallPushPos
{
    public const int SmallPushPosDiamond = 1;
}
