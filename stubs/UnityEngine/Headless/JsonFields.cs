// Part of the engine stand-in: sets an asset's serialized fields from JSON, as the engine's deserializer would from an asset file
// (in a prefab's layout, a "./" path links to an object of the same prefab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Serialization;

namespace UnityEngine.Headless
{
    /// <summary>
    /// Fill sets each field listed by Cloner.SerializedFields whose name, or a FormerlySerializedAs
    /// old name, is a property of the JSON object, and leaves the other fields as they are. Convert
    /// turns each value into the field's type and reads arrays and lists item by item. An
    /// engine-object field is looked up first as a "./" prefab link, then as a resource path. Any
    /// other type is made by Cloner.New and filled in turn.
    /// </summary>
    internal static class JsonFields
    {
        internal static void Fill(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                JsonElement v;
                bool found = json.TryGetProperty(f.Name, out v);
                if (!found)
                    foreach (FormerlySerializedAsAttribute a in f.GetCustomAttributes(typeof(FormerlySerializedAsAttribute), true))
                        if (json.TryGetProperty(a.oldName, out v)) { found = true; break; }
                if (found) f.SetValue(target, Convert(v, f.FieldType));
            }
        }

        internal static object Convert(JsonElement v, Type type)
        {
            if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v.ValueKind != JsonValueKind.String) return null;
                Object linked;
                return Layout.TryLink(v.GetString(), type, out linked) ? linked : Resources.Load(v.GetString(), type);
            }
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                List<object> items = new List<object>();
                foreach (JsonElement e in v.EnumerateArray()) items.Add(Convert(e, et));
                Array a = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, type.GetGenericArguments()[0]));
                return list;
            }
            object o = Cloner.New(type);
            Fill(o, v);
            return o;
        }
    }
}
