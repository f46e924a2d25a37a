/*
 * Holds a startup step logger, Android SDK wrappers, a factory that picks a wrapper by SDKType,
 * and a persistent Unity object that turns payment result strings into an event. DevieceLogManager
 * reads and writes "appLog" flags through PlayerUtils to decide whether the startup steps still
 * need sending. JavaInterface parses each incoming result to an int and passes it to every
 * subscriber of OnPayResultHandle.
 */
using UnityEngine;


//*********************PkData*****************************
public class PkData
{
}
//*********************DevieceLogManager*****************************
public class DevieceLogManager
{
    /// <summary>
    /// Stays -1 until NeedSendStep parses a stored "appLog" value; it selects the "appLog_" key
    /// that both NeedSendStep reads and SendStartGameStep writes.
    /// </summary>
    private int curFlag = -1;
    private static DevieceLogManager _instance = null;
    public static DevieceLogManager instance
    {
        get { if (_instance == null) _instance = new DevieceLogManager(); return _instance; }
    }

    public void sendStepLog(int step)
    {

    }

    /// <summary>
    /// Returns true when "appLog_&lt;curFlag&gt;" is empty or holds a value of 0 or less. Example:
    /// "appLog" is "3" and "appLog_3" is "1", so it returns false. An unparsable value makes
    /// TryParse yield 0, so it returns true.
    /// </summary>
    public bool NeedSendStep()
    {
        string flag = PlayerUtils.GetString("appLog", "");
        if (!string.IsNullOrEmpty(flag))
        {
            int.TryParse(flag, out curFlag);
        }

        int value = -1;
        flag = PlayerUtils.GetString("appLog_" + curFlag, "");
        if (!string.IsNullOrEmpty(flag))
        {
            int.TryParse(flag, out value);
            return value <= 0;
        }
        else
        {
            return true;
        }
    }


    public void SendEnterGameStep()
    {
        sendStepLog(1);
    }

    public void SendLoadingStart()
    {
        sendStepLog(2);
    }

    public void SendLoadingFinish()
    {
        sendStepLog(3);
    }

    public void SendFinish()
    {
        sendStepLog(13);
    }

    public void SendLoadingGameStep()
    {
        sendStepLog(14);
    }

    public void SendStartGameStep()
    {
        sendStepLog(15);
        // Marking this flag makes later NeedSendStep calls return false; curFlag is only set by
        // NeedSendStep, so call that first or the key ends in -1.
        PlayerUtils.Save("appLog_" + curFlag, "1");
    }
}
internal class AnZhiSDKInstance : SDKInstance
{
    public override void Init()
    {
        // Login does nothing while mJavaClass is null, so Init must run first.
        mJavaClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject context = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("init", context);
            }
        }
    }

    public override void Login()
    {
        if (mJavaClass != null)
            mJavaClass.CallStatic("login");
    }
}

internal class MomoSDKInstance : SDKInstance
{
    public override void Init()
    {
        // Only binds the Java class; no init call is made here.
        mJavaClass = new AndroidJavaClass("com.dorteza.momosdk.api.MomoSdkApi");
    }

    public override void Login()
    {
        if (mJavaClass != null)
            mJavaClass.CallStatic("momoLogin");
    }
}

public class SDKFactory
{
    public SDKInstance CreateSDKInstance(SDKType type)
    {
        switch (type)
        {
            case SDKType.Qihoo:
                return new QihooSDKInstance();
            case SDKType.Baidu:
                return new BaiduSDKInstance();
            case SDKType.QQ:
                return new QQSDKInstance();
            case SDKType.PPS:
                return new PPSSDKInstance();
            case SDKType.AnZhi:
                return new AnZhiSDKInstance();
            case SDKType.Momo:
                return new MomoSDKInstance();
            case SDKType.LeTV:
                return new LeTVSDKInstance();
            case SDKType.Lenvov:
                return new LenvovSDKInstance();
        }

        // Any type without a case gets the base SDKInstance.
        return new SDKInstance();
    }
}

public class JavaInterface : MonoBehaviour
{
    public static JavaInterface self;
    private static OnPayHandleResult onPayResultHandle;
    internal static event OnPayHandleResult OnPayResultHandle
    {
        add { onPayResultHandle += value; }
        remove { onPayResultHandle -= value; }
    }

    /// <summary>
    /// 测试专用
    /// </summary>
    /// <param name="chargeId">充值档位对应的ID</param>
    public void testSuccess(int chargeId)
    {
        // chargeId is ignored; "1" is routed to handleResult on this GameObject.
        SendMessage("handleResult", "1", SendMessageOptions.DontRequireReceiver);
    }

    void Awake()
    {
        // Survives scene loads, and self points at the most recently awakened instance.
        self = this;
        DontDestroyOnLoad(gameObject);
    }
    public void handleResult(string result)
    {
        int id = -1;
        // A non-numeric result leaves id at 0; handlers receive it along with two -1 values.
        int.TryParse(result,out id);
        Log.d("handleResult|||||||||||||||| : " + result + "__" + id + "__" + onPayResultHandle);
        if(onPayResultHandle != null)
        {
            onPayResultHandle(id, -1, -1);
        }
    }
}
