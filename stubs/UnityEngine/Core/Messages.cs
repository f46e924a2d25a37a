// Part of the engine stand-in: calls MonoBehaviour messages by name through reflection, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The method of that name taking no argument (args 0) or one (args 1), searched up the class chain.</summary>
        public static MethodInfo Find(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) { found = m; break; }
            return cache[key] = found;
        }

        /// <summary>Calls the message on one behaviour; exceptions are logged, as the engine does, and the frame goes on.</summary>
        public static object Invoke(Component target, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = withArg || arg != null ? Find(target.GetType(), name, 1) : null;
            object[] args = null;
            if (m != null) args = new[] { arg };
            else { m = Find(target.GetType(), name, 0); if (m == null && arg == null) { m = Find(target.GetType(), name, 1); args = m != null ? new object[] { null } : null; } }
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        public static bool Has(Component target, string name)
        {
            return Find(target.GetType(), name, 0) != null || Find(target.GetType(), name, 1) != null;
        }

        /// <summary>SendMessage: every MonoBehaviour on the object that has the method gets it.</summary>
        public static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed || !Has(c, name)) continue;
                any = true;
                Invoke(c, name, value);
            }
            return any;
        }
    }
}
