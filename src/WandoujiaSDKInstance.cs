/*
 * Forwards leaderboard calls to a Java class on Android; the first ShowRank or SubmitScore call
 * runs initSDK, which hands that class the current Unity activity, while other platforms send
 * nothing.
 */
using UnityEngine;


public class WandoujiaSDKInstance : SDKInstance
{
    /// <summary>
    /// Set before the Java setup runs, so the lazy checks call initSDK only once even if that setup
    /// throws.
    /// </summary>
    private bool isInit = false;
    public void initSDK()
    {
        isInit = true;

        // Stays null off Android, where ShowRank returns false without touching it.
        mJavaClass = null;

        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.wdj.sdk.API");
            Log.d("mJavaClass:"+ mJavaClass);

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("init", jo);
                }
            }
        }
    }

    public override bool ShowRank(string defaultPanelName = "")
    {
        if (!isInit)
            initSDK();
        if (Application.platform == RuntimePlatform.Android)
        {
            Log.d("ShowRankBySDK.");
            mJavaClass.CallStatic("ShowRank");
            return true;
        }
        return false;
    }

    public override void SubmitScore(int score)
    {

        if (!isInit)
            initSDK();
        if (Application.platform == RuntimePlatform.Android)
        {
            // The score goes over as a float, so 120 is sent as 120.0f.
            mJavaClass.CallStatic("Submit",score * 1.0f);
        }
    }


}
