/// <summary>
/// Business positions of rewarded videos and small charges.
/// </summary>
public enum PayPosBusiness
{
    DiamondFill = 1,
}
