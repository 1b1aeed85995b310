/*
 * Base of settings objects filled from JSON in layers. Each AppendConfig sets the properties named
 * by the given keys, through [JsonName] or else the property's own name, private setters included,
 * and leaves every other property as it was; so a later layer overrides only the keys it holds.
 * Values are converted to the property's type: enums from their names (or numbers), lists and
 * arrays element by element, numbers between numeric types. Keys that match no property and
 * [JsonIgnore] properties are skipped. ApplyData runs after every append, to rebuild what derives
 * from the fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using JsonFx.Json;

namespace Elravan.Configuration
{
    public abstract class ConfigBase<T> where T : ConfigBase<T>
    {
        public void AppendConfig(string json)
        {
            var data = JsonReader.Deserialize(json) as Dictionary<string, object>;
            if (data == null)
            {
                throw new FormatException("Config must be a JSON object");
            }
            AppendConfig(data);
        }

        public void AppendConfig(Dictionary<string, object> data)
        {
            if (data == null)
            {
                return;
            }
            foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.IsDefined(typeof(JsonIgnoreAttribute), true))
                {
                    continue;
                }
                string name = JsonNameAttribute.GetJsonName(property) ?? property.Name;
                object value;
                if (!data.TryGetValue(name, out value))
                {
                    continue;
                }
                var setter = property.GetSetMethod(true);
                if (setter == null)
                {
                    continue;
                }
                setter.Invoke(this, new[] { Convert(value, property.PropertyType) });
            }
            ApplyData();
        }

        protected virtual void ApplyData()
        {
        }

        private static object Convert(object value, Type type)
        {
            var nullable = Nullable.GetUnderlyingType(type);
            if (value == null)
            {
                return type.IsValueType && nullable == null ? Activator.CreateInstance(type) : null;
            }
            if (nullable != null)
            {
                type = nullable;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value);
            }
            if (type.IsArray)
            {
                var items = ToList((IEnumerable)value, type.GetElementType());
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return ToList((IEnumerable)value, type.GetGenericArguments()[0]);
            }
            if (type == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static IList ToList(IEnumerable values, Type elementType)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            foreach (var item in values)
            {
                list.Add(Convert(item, elementType));
            }
            return list;
        }
    }
}
