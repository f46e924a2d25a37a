/// <summary>
/// Holds one item ID together with its quantity as plain integers.
/// </summary>
public class TaskCardsData
{
    public int itemID;
    public int itemNumber;
}
