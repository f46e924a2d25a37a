/// <summary>
/// CUT_MELON is 1, so a zeroed field holds 0, which matches no member.
/// </summary>
public enum SpecialGameType
{
    CUT_MELON = 1
}
