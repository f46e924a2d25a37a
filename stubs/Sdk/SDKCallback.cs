// Stand-in for the GMG SDK's callback interface (Impy), through which the SDK asks the game; the game's Impy_GMGSSDK implements it.
namespace Impy
{
    public interface SDKCallback
    {
        void UseUIMode(int modeId);
        void OnMailCountChanged(int count);
        int GetGameLevel(bool isMax);
        int GetMaxScore();
        string GetUserData();
        void JumpPage(string data);
        void ShowTips(string tip);
    }
}
