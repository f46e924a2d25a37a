/// <summary>
/// Callback types: one takes no arguments and returns a bool, the other takes an int.
/// </summary>
[System.Serializable]
public delegate bool CallBack_Bool_V();

public delegate void CallBack_Void_I(int i);
