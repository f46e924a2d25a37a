/// <summary>
/// Pay config ids of fixed payment points.
/// </summary>
public static class PayReson
{
    public const int ResurrectionUI_Resurrection = 50;
}
