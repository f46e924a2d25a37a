// Stand-in for the Aldenia SDK's entry singleton (statistics sender, SDK calls, the game's UI callback).
using Aldenia.Statistics;

public class AldeniaManager
{
    private static AldeniaManager _instance;
    public static AldeniaManager instance
    {
        get
        {
            if (_instance == null) _instance = new AldeniaManager();
            return _instance;
        }
    }

    private readonly AldeniaLogSender _logSender = new AldeniaLogSender();
    private readonly AldeniaSDK _aldeniaSDK;
    private UIInf _uiInf;

    public AldeniaManager()
    {
        _aldeniaSDK = new AldeniaSDK(this);
    }

    public AldeniaLogSender logSender { get { return _logSender; } }
    public AldeniaSDK aldeniaSDK { get { return _aldeniaSDK; } }

    public void RegisterUIInf(UIInf inf)
    {
        _uiInf = inf;
    }

    /// <summary>Tells the player, through the game's UI, that a service needs the network.</summary>
    internal void NoteNoNetwork(NOTE_FROM from, string data)
    {
        if (_uiInf != null)
        {
            _uiInf.showNotePanel(from, NOTE_REASON.NO_NETWORK, data);
        }
    }
}
