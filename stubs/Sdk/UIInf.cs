// Stand-in for the Aldenia SDK's UIInf: the interface through which the SDK calls the game's UI back (DataController implements it).
using UnityEngine;

public interface UIInf
{
    void ShowAlertTip(string message);
    void ShowPanel(string panelName, int depth = 0);
    GameObject getPanel(string panelName);
    void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "");
}
