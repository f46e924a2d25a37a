// Stand-in for the Aldenia SDK's NOTE_FROM: which SDK service asks the game to show a note.
public enum NOTE_FROM
{
    MAIL,
    RANK,
    SERVICE,
    ACTIVITY,
    CDKEY,
    NICKNAME,
}
