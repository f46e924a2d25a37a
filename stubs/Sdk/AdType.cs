// Stand-in for the ads SDK's ad type.
public enum AdType
{
    VIDEO = 1,
}
