/*
 * Invokes EventHandler delegates either at once on the caller's thread or after a delay on a
 * thread-pool thread. For a positive delay, RaiseDelayed packs the handler, sender and args into a
 * DelayedRaise and queues it. The pool thread then sleeps and calls Raise through InvokeHandler.
 */
using System;
using System.Diagnostics;
using System.Threading;

internal static class EventRaiser
{
    [DebuggerStepThrough]
    public static void Raise<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
    {
        // Copying to a local and checking for null makes a missing handler a no-op.
        EventHandler<T> h = handler;
        if (h != null)
        {
            h(sender, e);
        }
    }

    public static void RaiseDelayed<T>(int delay, EventHandler<T> handler, object sender, T e) where T : EventArgs
    {
        EventHandler<T> h = handler;
        if (h != null)
        {
            // A zero or negative delay skips the pool and invokes synchronously, just like Raise.
            if (delay <= 0)
            {
                h(sender, e);
                return;
            }
            // The delegate captured here holds only the subscribers present now. Delegates are
            // immutable, so handlers added later are not included.
            QueueDelayed(new DelayedRaise<T>(delay, handler, sender, e));
        }
    }

    private static void QueueDelayed<T>(DelayedRaise<T> ctx) where T : EventArgs
    {
        ThreadPool.QueueUserWorkItem(new WaitCallback(RunDelayed<T>), ctx);
    }

    private static void RunDelayed<T>(object arg) where T : EventArgs
    {
        DelayedRaise<T> ctx = (DelayedRaise<T>)arg;
        // The delay is in milliseconds. For example, 500 holds this pool thread for half a second
        // before the handler runs. Handler exceptions surface on the pool thread, not at the
        // caller.
        Thread.Sleep(ctx.GetDelay());
        ctx.InvokeHandler();
    }

    private sealed class DelayedRaise<T0> where T0 : EventArgs
    {
        private int delay;
        private EventHandler<T0> handler;
        private object sender;
        private T0 args;

        public DelayedRaise(int delay, EventHandler<T0> handler, object sender, T0 args)
        {
            SetDelay(delay);
            SetHandler(handler);
            SetSender(sender);
            SetArgs(args);
        }

        public int GetDelay()
        {
            return delay;
        }

        private void SetDelay(int value)
        {
            delay = value;
        }

        public EventHandler<T0> GetHandler()
        {
            return handler;
        }

        private void SetHandler(EventHandler<T0> value)
        {
            handler = value;
        }

        public object GetSender()
        {
            return sender;
        }

        private void SetSender(object value)
        {
            sender = value;
        }

        public T0 GetArgs()
        {
            return args;
        }

        private void SetArgs(T0 value)
        {
            args = value;
        }

        public void InvokeHandler()
        {
            Raise(GetHandler(), GetSender(), GetArgs());
        }
    }
}
