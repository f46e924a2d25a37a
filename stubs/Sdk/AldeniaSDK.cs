// Stand-in for the Aldenia SDK's main API (billing, operator/channel, mail, rank, service, CD keys), as on a device with no SIM, no account and no network.
using System;
using System.Collections.Generic;
using Aldenia.SDK.Payment;

public class AldeniaSDK
{
    /// <summary>
    /// Billing answers unpaid unless a test sets this. Nothing in the game, Host or data sets it.
    /// </summary>
    public static bool PaysForTests = false;

    /// <summary>Raised when the server's package list arrives; with no network it never does.</summary>
    public static event Action OnGotPackageListData;

    private readonly AldeniaManager manager;
    private readonly List<string> cdKeys = new List<string>();

    /// <summary>Every billing request made, as "chargeId|money|desc", in order.</summary>
    public readonly List<string> payRequests = new List<string>();

    public AldeniaSDK(AldeniaManager manager)
    {
        this.manager = manager;
    }

    // ---------- device, network and operator ----------

    /// <summary>No network on this device.</summary>
    public bool isHaveInternet { get { return false; } }

    /// <summary>The channel id from the package's manifest; this build carries none.</summary>
    public string chanelId { get { return ""; } }

    /// <summary>Mobile data finds no network either.</summary>
    public void SetMobileNet(bool open)
    {
    }

    /// <summary>Looks for the SIM's operator; there is no SIM, so none is found.</summary>
    public void InitOperator()
    {
    }

    public bool isOperators() { return false; }
    public bool IsCMUser() { return false; }
    public bool IsCM() { return false; }
    public bool IsCU() { return false; }
    public bool IsCX() { return false; }

    /// <summary>Validation UI is the offline default.</summary>
    public bool UseValidateUI(bool isGift) { return true; }

    public string getUid() { return ""; }

    public string getHelp()
    {
        return "";
    }

    // ---------- billing ----------

    /// <summary>
    /// Asks for a real-money payment of a charge point and answers through onResult(code, chargeId):
    /// PayResultCode.FAILED (no network, no account) unless a test has set PaysForTests.
    /// </summary>
    public void pay(int chargeId, float money, string desc, Action<int, int> onResult)
    {
        payRequests.Add(chargeId + "|" + money + "|" + desc);
        int code = PaysForTests ? PayResultCode.SUCCESS : PayResultCode.FAILED;
        if (onResult != null)
        {
            onResult(code, chargeId);
        }
    }

    // ---------- more games, ads, promotion ----------

    public bool haveMoreGame() { return false; }

    public void startMoreGame()
    {
        manager.NoteNoNetwork(NOTE_FROM.ACTIVITY, "moregame");
    }

    /// <summary>The start-up ad plays blank.</summary>
    public void showInitAd()
    {
    }

    public bool hasSDKPromotionData() { return false; }

    /// <summary>No promotion can be fetched: the dialog is not shown.</summary>
    public void showSDKPromotionDialog(Action<bool> callback)
    {
        if (callback != null) callback(false);
    }

    /// <summary>No activity page can be loaded; reports it was not shown.</summary>
    public bool showActivityPage(bool force)
    {
        manager.NoteNoNetwork(NOTE_FROM.ACTIVITY, force.ToString());
        return false;
    }

    // ---------- mail, rank, service, account ----------

    public int GetNeverReadMailNum() { return 0; }

    public void showMailDialogT(string type)
    {
        manager.NoteNoNetwork(NOTE_FROM.MAIL, type);
    }

    public void openOldRank(string rankId, string type)
    {
        manager.NoteNoNetwork(NOTE_FROM.RANK, type);
    }

    public void openKefu()
    {
        manager.NoteNoNetwork(NOTE_FROM.SERVICE, "");
    }

    /// <summary>Keeps the key; with no network it cannot be redeemed.</summary>
    public void getCDKeyData(string cdKey, Action<string> callback = null)
    {
        cdKeys.Add(cdKey);
        manager.NoteNoNetwork(NOTE_FROM.CDKEY, cdKey);
        if (callback != null) callback(null);
    }

    public List<string> askedCDKeys { get { return cdKeys; } }

    /// <summary>The server cannot be told, so the update fails.</summary>
    public void UpdateNickName(string name, string icon, Action<bool> callback)
    {
        manager.NoteNoNetwork(NOTE_FROM.NICKNAME, name);
        if (callback != null) callback(false);
    }

    public void exitGame()
    {
        UnityEngine.Application.Quit();
    }
}
