// Part of the engine stand-in: the scripts' static fields as a new start of the game finds them. The engine
// ends a game with its process (in the editor, with a reload of the scripts), so nothing static of one game
// reaches the next; the host runs games one after another in one process, so Host.Reset puts back what the
// statics held before the first game: subscribers on static events, flags, instances, and the contents of
// readonly collections. The scripts are the assemblies built on the engine, the tests' own excepted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Headless
{
    internal static class Statics
    {
        class Saved { public FieldInfo field; public object value; public object[] items; }

        static List<Saved> s_Saved;

        /// <summary>The first call notes every script type's statics after its initializer; later calls put them back.</summary>
        internal static void Restore()
        {
            if (s_Saved == null) { s_Saved = Snapshot(); return; }
            foreach (Saved s in s_Saved)
            {
                if (!s.field.IsInitOnly) s.field.SetValue(null, s.value);
                else if (s.items != null) Refill(s.value, s.items);
            }
        }

        static List<Saved> Snapshot()
        {
            List<Saved> saved = new List<Saved>();
            foreach (Assembly a in Scripts())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || t.ContainsGenericParameters) continue;
                    try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); }
                    catch (TypeInitializationException) { continue; }
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral) continue;
                        Saved s = new Saved { field = f, value = f.GetValue(null) };
                        if (f.IsInitOnly && s.value is IEnumerable && !(s.value is Array) && !(s.value is string) && s.value.GetType().GetMethod("Clear", Type.EmptyTypes) != null)
                        {
                            List<object> items = new List<object>();
                            IDictionary map = s.value as IDictionary;
                            if (map != null) foreach (DictionaryEntry e in map) items.Add(e);
                            else foreach (object item in (IEnumerable)s.value) items.Add(item);
                            s.items = items.ToArray();
                        }
                        saved.Add(s);
                    }
                }
            }
            return saved;
        }

        /// <summary>Every loaded assembly that references the engine, and what those reference in turn; not the engine, nor the tests.</summary>
        static List<Assembly> Scripts()
        {
            string engine = typeof(Statics).Assembly.GetName().Name;
            List<Assembly> scripts = new List<Assembly>();
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> next = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (next.Count > 0)
            {
                Assembly a = next.Dequeue();
                if (a.IsDynamic || !seen.Add(a.FullName)) continue;
                AssemblyName[] refs = a.GetReferencedAssemblies();
                if (!Array.Exists(refs, r => r.Name == engine)) continue;
                foreach (AssemblyName r in refs)
                {
                    try { next.Enqueue(Assembly.Load(r)); }
                    catch (Exception) { }
                }
                if (!Array.Exists(refs, r => r.Name.StartsWith("xunit"))) scripts.Add(a);
            }
            return scripts;
        }

        static void Refill(object collection, object[] items)
        {
            Type type = collection.GetType();
            type.GetMethod("Clear", Type.EmptyTypes).Invoke(collection, null);
            IDictionary map = collection as IDictionary;
            MethodInfo add = map == null ? type.GetMethod("Add") : null;
            foreach (object item in items)
            {
                if (map != null) map.Add(((DictionaryEntry)item).Key, ((DictionaryEntry)item).Value);
                else if (add != null) add.Invoke(collection, new[] { item });
            }
        }
    }
}
