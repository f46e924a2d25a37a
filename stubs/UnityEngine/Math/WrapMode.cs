// Stand-in for UnityEngine's WrapMode (engine stand-in): what a curve or clip does outside its keys.
namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }
}
