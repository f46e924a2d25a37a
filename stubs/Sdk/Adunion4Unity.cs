// Stand-in for the Adunion ads SDK: interstitials play blank.
using System.Collections.Generic;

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

    public readonly List<string> interstitialsShown = new List<string>();

    public void showInterstitial(string point)
    {
        interstitialsShown.Add(point);
    }
}
