// Stand-in for the Aldenia SDK's UIInf: the interface through which the SDK calls the game's UI back (DataController implements it).
public interface UIInf
{
    void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "");
}
