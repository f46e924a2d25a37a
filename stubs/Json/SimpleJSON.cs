// Stand-in for the SimpleJSON library (Unity plug-in): the game's files only import its namespace.
namespace SimpleJSON
{
    // FightPrepareUI.cs, FishBossObstacle.cs and EnemyBaseDropVO.cs have `using SimpleJSON;` and call nothing in it;
    // a namespace exists for another assembly only through a type, so this one type stands in its place.
    public abstract class JSONNode
    {
    }
}
