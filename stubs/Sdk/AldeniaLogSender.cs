// Stand-in for the Aldenia statistics SDK's log sender: with no network no log is sent.
namespace Aldenia.Statistics
{
    public class AldeniaLogSender
    {
        public void SendPageLog(bool isPage, string page, string button, string data)
        {
        }

        public void sendPlayLog(bool win)
        {
        }

        public void SendDebugLog(bool isPage, int id, string data)
        {
        }

        public void SendStartGameLog()
        {
        }

        public void SendCollectInfo(object collected, int reason)
        {
        }
    }
}
