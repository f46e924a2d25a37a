/// <summary>
/// Asked before a real-money cost goes ahead; answers through onResult.
/// </summary>
public interface OnCostCurrencyListener
{
    void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult);
}
