/// <summary>
/// The answer of a payment handled on the Java side: (result, param1, param2).
/// </summary>
public delegate void OnPayHandleResult(int result, int param1, int param2);
