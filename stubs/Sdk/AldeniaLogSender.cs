// Stand-in for the Aldenia statistics SDK's log sender: with no network it keeps every log it is given, unsent.
using System.Collections;
using System.Collections.Generic;

namespace Aldenia.Statistics
{
    public class AldeniaLogSender
    {
        /// <summary>Logs kept in the order given; nothing is sent without a network.</summary>
        public readonly List<string> pendingLogs = new List<string>();

        private void Keep(string kind, params object[] fields)
        {
            pendingLogs.Add(kind + "|" + string.Join("|", fields));
        }

        public void SendPageLog(bool isPage, string page, string button, string data)
        {
            Keep("page", isPage, page, button, data);
        }

        public void sendPlayLog(bool win)
        {
            Keep("play", win);
        }

        public void SendDebugLog(bool isPage, int id, string data)
        {
            Keep("debug", isPage, id, data);
        }

        public void SendStartGameLog()
        {
            Keep("start");
        }

        /// <summary>Keeps what was collected: one object, or each object of a list.</summary>
        public void SendCollectInfo(object collected, int reason)
        {
            IEnumerable list = collected as IEnumerable;
            if (list == null)
            {
                Keep("collect", reason, collected);
                return;
            }
            foreach (object one in list)
            {
                Keep("collect", reason, one);
            }
        }
    }
}
