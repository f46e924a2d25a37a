// Stand-in for the Aldenia SDK's NOTE_REASON: why the SDK asks the game to show a note.
public enum NOTE_REASON
{
    NO_NETWORK,
}
