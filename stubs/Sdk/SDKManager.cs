// Stand-in for the channel SDK manager: holds the channel adapter of this build.
public class SDKManager
{
    private static SDKManager _instance;
    public static SDKManager instance
    {
        get
        {
            if (_instance == null) _instance = new SDKManager();
            return _instance;
        }
    }

    private SDKInstance _sdkInstance = new SDKInstance();

    public SDKInstance sdkInstance { get { return _sdkInstance; } }

    /// <summary>The platform symbol the build was made with (UNITY_ANDROID).</summary>
    public string scriptDefineSymbol { get { return "android"; } }
}
