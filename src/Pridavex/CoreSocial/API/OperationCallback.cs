/// <summary>
/// Callback that receives the sender, the RequestBase and an untyped state object.
/// </summary>
internal delegate void OperationCallback(object sender, RequestBase request, object state);
