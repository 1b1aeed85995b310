/*
 * Stands in for JsonFx 1.x (JsonFx.Json): the attribute that keeps a member out of reading and
 * writing.
 */
using System;
using System.Reflection;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class JsonIgnoreAttribute : Attribute
    {
        public static bool IsJsonIgnore(object value)
        {
            var member = value as MemberInfo;
            return member != null && IsDefined(member, typeof(JsonIgnoreAttribute), true);
        }
    }
}
