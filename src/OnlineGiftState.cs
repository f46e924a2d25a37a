/// <summary>
/// Four states backed by explicit int values, zero through three.
/// </summary>
public enum OnlineGiftState : int
{
    None = 0,
    TodayFinish = 1,
    ItemFinish = 2,
    OnGoing = 3,
}
