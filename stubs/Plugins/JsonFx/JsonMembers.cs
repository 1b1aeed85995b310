/*
 * Stands in for JsonFx 1.x (JsonFx.Json): which members of a type are read and written, under which
 * JSON names. Public fields and public properties count; a property needs a setter of any
 * visibility, so private setters are filled; JsonIgnore members are left out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JsonFx.Json
{
    internal sealed class JsonMember
    {
        public string Name;
        public Type Type;
        public Func<object, object> Get;
        public Action<object, object> Set;
    }

    internal static class JsonMembers
    {
        private static readonly Dictionary<Type, List<JsonMember>> Cache = new Dictionary<Type, List<JsonMember>>();

        public static List<JsonMember> Of(Type type)
        {
            lock (Cache)
            {
                List<JsonMember> members;
                if (!Cache.TryGetValue(type, out members))
                {
                    members = Build(type);
                    Cache[type] = members;
                }
                return members;
            }
        }

        /// <summary>
        /// The member whose JSON name is the key; an exact match first, then one ignoring case.
        /// </summary>
        public static JsonMember Find(Type type, string name)
        {
            var members = Of(type);
            foreach (var member in members)
            {
                if (member.Name == name)
                {
                    return member;
                }
            }
            foreach (var member in members)
            {
                if (string.Equals(member.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return member;
                }
            }
            return null;
        }

        private static List<JsonMember> Build(Type type)
        {
            var result = new List<JsonMember>();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length != 0 || JsonIgnoreAttribute.IsJsonIgnore(property))
                {
                    continue;
                }
                var getter = property.GetGetMethod();
                // The setter is looked up on the declaring type, where a private one is visible.
                var declared = property.DeclaringType.GetProperty(property.Name,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                var setter = (declared ?? property).GetSetMethod(true);
                if (getter == null || setter == null)
                {
                    continue;
                }
                result.Add(new JsonMember
                {
                    Name = JsonNameAttribute.GetJsonName(property) ?? property.Name,
                    Type = property.PropertyType,
                    Get = target => getter.Invoke(target, null),
                    Set = (target, value) => setter.Invoke(target, new[] { value })
                });
            }
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsInitOnly || JsonIgnoreAttribute.IsJsonIgnore(field))
                {
                    continue;
                }
                var f = field;
                result.Add(new JsonMember
                {
                    Name = JsonNameAttribute.GetJsonName(field) ?? field.Name,
                    Type = field.FieldType,
                    Get = f.GetValue,
                    Set = f.SetValue
                });
            }
            return result;
        }
    }
}
