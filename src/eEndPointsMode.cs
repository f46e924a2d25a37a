/// <summary>
/// End-point modes AUTO 0, AUTOCLOSED 1 and EXPLICIT 2; a zeroed field means AUTO.
/// </summary>
public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}
