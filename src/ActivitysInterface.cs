/*
 * Stores a login flag through PlayerUtils as 0 or 1, clears it on Awake, and sets it on login
 * success before refreshing ChannelButton.
 */
using UnityEngine;

public class ActivitysInterface : MonoBehaviour {

    public static bool s_isLogin
    {
        get { return PlayerUtils.GetInt("HasLogin", 0) == 1; }
        set { PlayerUtils.Save("HasLogin", (value ? 1 : 0)); }
    }

    void Awake()
    {
        s_isLogin = false;
    }

    public void LoginQHSuccess()
    {
        s_isLogin = true;
        ChannelButton.RefreshButton();
    }
}
