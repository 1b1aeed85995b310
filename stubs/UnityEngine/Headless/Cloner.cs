// Part of the engine stand-in: Instantiate's copy of an object tree (serialized fields copied, references inside the tree
// pointed at the copies), and the blank placeholders that stand for missing art and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Headless
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
            if ((object)srcGo == null)
            {
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            Vector3 srcPos = srcGo.m_Transform.position, srcScale = srcGo.m_Transform.lossyScale;
            Quaternion srcRot = srcGo.m_Transform.rotation;
            GameObject root = CreateTree(srcGo, map);
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component) CopyFields(p.Key, p.Value, map, 0);
            root.name = srcGo.name + "(Clone)";
            Transform t = root.m_Transform;
            if ((object)parent != null)
            {
                t.m_Parent = parent; parent.m_Children.Add(t);
                if (worldPositionStays) { t.position = srcPos; t.rotation = srcRot; }
            }
            else { t.m_LocalPosition = srcPos; t.m_LocalRotation = srcRot; t.m_LocalScale = srcScale; }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (Engine.IsLive(root) && root.activeInHierarchy) Wake(root);
            return (Object)map[original];
        }

        static GameObject CreateTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false, src.m_Transform is RectTransform);
            go.m_ActiveSelf = src.m_ActiveSelf; go.m_Tag = src.m_Tag; go.m_Layer = src.m_Layer;
            go.m_Placeholder = src.m_Placeholder; go.m_PlaceholderDepth = src.m_PlaceholderDepth;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed || c is Transform) continue;
                Component copy = (Component)New(c.GetType());
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                if (child.m_Destroyed) continue;
                GameObject cgo = CreateTree(child.m_GameObject, map);
                cgo.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cgo.m_Transform);
            }
            return go;
        }

        static void Wake(GameObject go)
        {
            if (!go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components.ToArray()) Engine.Awaken(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Wake(child.m_GameObject);
        }

        internal static object New(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>The fields the engine serializes: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType, 0))
                        list.Add(f);
            return s_Fields[type] = list;
        }

        internal static bool Serializable(Type t, int depth)
        {
            if (depth > 7) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            // Nested containers pass this check, so an int[][] or List<List<int>> field is copied
            // into the clone; Unity doesn't serialize such fields, so its Instantiate doesn't
            // carry them over.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], depth + 1);
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field stays null in the copy, even for an array, list or plain [Serializable]
            // class; Unity's Instantiate goes through its serializer, which gives such a field an
            // empty array or list or a new instance.
            if (v == null) return null;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (depth > 7) return null;
            if (t.IsArray)
            {
                Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return b;
            }
            if (v is IList && t.IsGenericType)
            {
                IList b = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) b.Add(CopyValue(e, map, depth + 1));
                return b;
            }
            object copy = New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        /// <summary>Gives a component on a placeholder blank art for its unset serialized engine-object fields, so that a screen opens with blank art, an empty array or list for each unset array or list field, and an instance for each field of a plain [Serializable] class, as the engine builds them.</summary>
        internal static void FillPlaceholder(Component c, int depth)
        {
            if (depth > 3) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                object v = f.GetValue(c);
                Type t = f.FieldType;
                if (t.IsArray || t.IsGenericType || IsPlainClass(t))
                {
                    if (v == null) f.SetValue(c, NewSerialized(t, 0));
                    continue;
                }
                if (!typeof(Object).IsAssignableFrom(t) || v != null) continue;
                object blank = Blank(t, f.Name, c.m_GameObject, depth);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        static bool IsPlainClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !t.IsArray && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t);
        }

        /// <summary>What the engine builds for a serialized array, list or plain [Serializable] class: an empty array or list, or the class with its own such fields built the same way.</summary>
        static object NewSerialized(Type t, int depth)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType) return Activator.CreateInstance(t);
            object o = New(t);
            if (depth > 7) return o;
            foreach (FieldInfo f in SerializedFields(t))
                if (f.GetValue(o) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType || IsPlainClass(f.FieldType)))
                    f.SetValue(o, NewSerialized(f.FieldType, depth + 1));
            return o;
        }

        static object Blank(Type t, string name, GameObject owner, int depth)
        {
            if (t == typeof(Object)) return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                Type ct = t == typeof(GameObject) || t == typeof(Transform) ? null : Engine.Concrete(t);
                if (t != typeof(GameObject) && t != typeof(Transform) && ct == null) return null;
                GameObject go = new GameObject(name, owner.m_IsAsset, t == typeof(RectTransform) || owner.m_Transform is RectTransform);
                go.m_Placeholder = true;
                go.m_PlaceholderDepth = depth + 1;
                go.m_Transform.m_Parent = owner.m_Transform;
                owner.m_Transform.m_Children.Add(go.m_Transform);
                if (t == typeof(GameObject)) return go;
                if (t == typeof(Transform)) return go.m_Transform;
                return go.GetComponent(ct);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t)) return t.IsAbstract ? null : ScriptableObject.CreateInstance(t);
            Type concrete = Engine.Concrete(t);
            if (concrete == null) return null;
            Object o = (Object)New(concrete);
            o.name = name;
            return o;
        }
    }
}
