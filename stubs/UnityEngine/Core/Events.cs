// Stand-in for UnityEngine.Events (engine stand-in): UnityAction delegates and UnityEvents with runtime listeners, and the
// persistent listeners that a scene or prefab sets (a target object's method by name, with or without a fixed argument).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
        internal readonly List<PersistentCall> persistent = new List<PersistentCall>();
        public void RemoveAllListeners() { calls.Clear(); }
        protected void InvokePersistent(params object[] args) { foreach (PersistentCall p in persistent.ToArray()) p.Invoke(args); }
    }

    internal sealed class PersistentCall
    {
        public Object Target;
        public string Method;
        public object[] Arguments;

        public void Invoke(object[] eventArgs)
        {
            if (!Target) return;
            object[] args = Arguments ?? eventArgs;
            MethodInfo m = Messages.Find(Target.GetType(), Method, args.Length) ?? Messages.Find(Target.GetType(), Method, 0);
            if (m == null) { Debug.LogError("No method " + Method + " on " + Target); return; }
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && args[0] is IConvertible && !ps[0].ParameterType.IsInstanceOfType(args[0]))
                args = new[] { System.Convert.ChangeType(args[0], ps[0].ParameterType) };
            try { m.Invoke(Target, ps.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { InvokePersistent(); foreach (Delegate d in calls.ToArray()) ((UnityAction)d)(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { InvokePersistent(arg0); foreach (Delegate d in calls.ToArray()) ((UnityAction<T0>)d)(arg0); }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { calls.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokePersistent(arg0, arg1); foreach (Delegate d in calls.ToArray()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
    }
}
