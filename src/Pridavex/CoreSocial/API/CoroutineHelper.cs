/*
 * Builds an enumerator that a Unity coroutine can yield to pause until a wait condition clears.
 * While IsWaiting() holds, each step yields a new WaitForEndOfFrame; once it is false, the
 * enumerator ends with Current set to null. The notifier and timeout are fixed at construction,
 * and startTime is set only by Reset.
 */
using System;
using System.Collections;

internal static partial class CoroutineHelper
{

    public static IEnumerator CreateFrameWaiter(INotifier value, float realtimeSinceStartup)
    {
        if (value == null)
        {
            // The factory and the constructor both reject a null notifier, so a FrameWaiter never
            // holds a null one.
            throw new ArgumentNullException(StringTable2.Get(-582811614));
        }
        return new FrameWaiter(value, realtimeSinceStartup);
    }

    private sealed partial class FrameWaiter : IEnumerator
    {

        private readonly INotifier notifier;
        private readonly float timeout;
        private float startTime;
        private object current;

        public FrameWaiter(INotifier value, float realtimeSinceStartup)
        {
            if (value == null)
            {
                throw new ArgumentNullException(StringTable2.Get(-582811614));
            }
            notifier = value;
            timeout = realtimeSinceStartup;
        }

        public bool MoveNext()
        {
            if (IsWaiting())
            {
                // Yielding WaitForEndOfFrame makes the coroutine check again after the current
                // frame has rendered.
                current = new UnityEngine.WaitForEndOfFrame();
                return true;
            }
            current = null;
            return false;
        }

        public void Reset()
        {
            startTime = UnityEngine.Time.realtimeSinceStartup;
            current = null;
        }

        public object Current
        {
            get
            {
                return current;
            }
        }
    }
}
