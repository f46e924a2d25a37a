/// <summary>
/// Parameterless void delegate that IDispatcher.Post queues and UnityDispatcher runs.
/// </summary>
internal delegate void Callback();
