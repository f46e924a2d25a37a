/*
 * Posts callbacks, value actions or event raises; UnityDispatcher runs them each frame.
 */
using System;
internal interface IDispatcher
{
	void Post(Callback callback);

	void Post<T>(T value, Action<T> action);

	void PostEvent<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs;
}
