/*
 * Implements IDispatcher by running each posted callback or event synchronously before Post
 * returns. Null callbacks are ignored, and PostEvent defers to EventRaiser.Raise.
 */
using System;
using Pridavex.CoreSocial.API;
using UnityEngine;

internal sealed class ImmediateDispatcher : IDispatcher
{
    public ImmediateDispatcher()
    {
    }

    public void Post(Callback callback)
    {
        if (callback != null)
        {
            callback();
        }
    }

    public void Post<T>(T arg, Action<T> callback)
    {
        if (callback != null)
        {
            callback(arg);
        }
    }

    public void PostEvent<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
    {
        EventRaiser.Raise(handler, sender, e);
    }
}
