// Stand-in for the Adunion ads SDK: interstitials play blank.

public class Adunion4Unity
{
    private static Adunion4Unity _instance;
    public static Adunion4Unity Instance
    {
        get
        {
            if (_instance == null) _instance = new Adunion4Unity();
            return _instance;
        }
    }

    public void showInterstitial(string point)
    {
    }
}
