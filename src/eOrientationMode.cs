/// <summary>
/// Two orientation modes valued 0 and 1 in declaration order; the first is the default.
/// </summary>
public enum eOrientationMode
{
    节点,
    切线
}
