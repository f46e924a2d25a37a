// Stand-in for the GMG SDK's callback interface (Impy), through which the SDK would ask the game (it asks nothing here); the game's Impy_GMGSSDK implements it.
namespace Impy
{
    public interface SDKCallback
    {
    }
}
