// Stand-in for the GMG SDK's ad kind (Impy.PushType).
namespace Impy
{
    public enum PushType
    {
        ADS,
        VIDEO,
    }
}
