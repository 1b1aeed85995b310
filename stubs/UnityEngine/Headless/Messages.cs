// Part of the engine stand-in: finds and calls a script's message methods (Awake, Update, SendMessage targets) by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Headless
{
    /// <summary>
    /// Find caches, for each type and name, the non-generic methods with that name and at most one
    /// parameter, searching from the type up through its bases. An override is kept only once, at
    /// its most derived level. Pick takes the first one-parameter method that the argument fits, or
    /// else the parameterless one. Invoke logs the inner exception of a failed call and returns
    /// null.
    /// </summary>
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Cache.TryGetValue(type, out byName)) s_Cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return byName[name] = list.ToArray();
        }

        internal static bool Has(object target, string name) { return Find(target.GetType(), name).Length > 0; }

        static MethodInfo Pick(MethodInfo[] methods, object arg, bool hasArg)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; continue; }
                if (!hasArg) continue;
                Type pt = ps[0].ParameterType;
                if (arg == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(arg)) return m;
            }
            return none;
        }

        /// <summary>Calls the named method (no argument, or the one given); returns what it returns. Exceptions are logged, as the engine does.</summary>
        internal static object Call(object target, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Pick(Find(target.GetType(), name), arg, hasArg || arg != null);
            if (m == null) return null;
            return Invoke(target, m, arg);
        }

        static object Invoke(object target, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Sends a message to every script on the object; true if one had the method.</summary>
        internal static bool SendToObject(GameObject go, string name, object arg)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Pick(Find(c.GetType(), name), arg, true);
                if (m == null) continue;
                any = true;
                Invoke(c, m, arg);
            }
            return any;
        }
    }
}
