// Stand-in for the Aldenia SDK's rank entry of a player.
public class AldeniaUserInfo
{
    public string nickName = "";
    public int rank;
    public string score = "";
}
