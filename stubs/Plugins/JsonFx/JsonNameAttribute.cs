/*
 * Stands in for JsonFx 1.x (JsonFx.Json): the attribute that gives a member or an enum value the
 * name it has in JSON.
 */
using System;
using System.Reflection;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute()
        {
        }

        public JsonNameAttribute(string jsonName)
        {
            Name = jsonName;
        }

        public string Name { get; set; }

        /// <summary>
        /// The JSON name of a MemberInfo or an enum value, or null when it carries no JsonName.
        /// </summary>
        public static string GetJsonName(object value)
        {
            if (value == null)
            {
                return null;
            }

            MemberInfo member = value as MemberInfo;
            if (member == null && value is Enum)
            {
                member = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            }
            if (member == null)
            {
                return null;
            }

            var attribute = (JsonNameAttribute)GetCustomAttribute(member, typeof(JsonNameAttribute), true);
            return attribute == null ? null : attribute.Name;
        }
    }
}
