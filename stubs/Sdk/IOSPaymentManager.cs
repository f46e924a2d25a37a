// Stand-in for the iOS in-app purchase manager: with no store account nothing can be restored.
using System;

public class IOSPaymentManager
{
    private static IOSPaymentManager _instance;
    public static IOSPaymentManager instance
    {
        get
        {
            if (_instance == null) _instance = new IOSPaymentManager();
            return _instance;
        }
    }

    /// <summary>Answers once per restored purchase (result, chargeId, product id); with no account, one failure with no product.</summary>
    public void restoreCompletedTransactions(Action<bool, int, string> callback)
    {
        if (callback != null) callback(false, -1, "");
    }
}
