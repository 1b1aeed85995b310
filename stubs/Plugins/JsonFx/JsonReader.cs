/*
 * Stands in for JsonFx 1.x (JsonFx.Json.JsonReader), built on System.Text.Json. Untyped reading
 * gives what 1.x gives: objects as Dictionary<string,object>; integers as int when they fit, else
 * long; other numbers as double; an array as a typed array of its items' common type (so an array
 * of objects is a Dictionary<string,object>[]), or object[] when the items differ or it is empty.
 * Typed reading coerces that result into the asked type: classes member by member (JsonName keys,
 * private setters filled, JsonIgnore skipped), enums by name, arrays, lists and dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>
        /// The value the text holds, untyped; null for null or blank text.
        /// </summary>
        public static object Deserialize(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            // Text that is not valid JSON makes JsonDocument.Parse throw System.Text.Json's
            // JsonException, where JsonFx 1.x throws its own JsonDeserializationException, so
            // handlers written for that type do not see the error from this stub.
            using (var document = JsonDocument.Parse(value, Options))
            {
                return Read(document.RootElement);
            }
        }

        public static T Deserialize<T>(string value)
        {
            return (T)Deserialize(value, typeof(T));
        }

        public static object Deserialize(string value, Type type)
        {
            return CoerceType(type, Deserialize(value));
        }

        public static T CoerceType<T>(object value)
        {
            return (T)CoerceType(typeof(T), value);
        }

        public static object CoerceType(Type targetType, object value)
        {
            if (targetType == null || targetType == typeof(object))
            {
                return value;
            }

            Type underlying = Nullable.GetUnderlyingType(targetType);
            if (value == null)
            {
                return targetType.IsValueType && underlying == null ? Activator.CreateInstance(targetType) : null;
            }
            if (underlying != null)
            {
                targetType = underlying;
            }
            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }

            if (targetType.IsEnum)
            {
                return CoerceEnum(targetType, value);
            }
            if (targetType == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (targetType == typeof(DateTime) && value is string)
            {
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            if (targetType == typeof(Guid) && value is string)
            {
                return new Guid((string)value);
            }
            if (targetType == typeof(TimeSpan) && value is string)
            {
                return TimeSpan.Parse((string)value, CultureInfo.InvariantCulture);
            }
            if (targetType == typeof(Uri) && value is string)
            {
                return new Uri((string)value, UriKind.RelativeOrAbsolute);
            }
            if (targetType.IsPrimitive || targetType == typeof(decimal))
            {
                return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
            }

            var dictionary = value as IDictionary;
            if (dictionary != null)
            {
                Type keyType, valueType;
                if (GetDictionaryTypes(targetType, out keyType, out valueType))
                {
                    return CoerceDictionary(targetType, keyType, valueType, dictionary);
                }
                return CoerceObject(targetType, dictionary);
            }

            var items = value as IEnumerable;
            if (items != null && !(value is string))
            {
                if (targetType.IsArray)
                {
                    return CoerceArray(targetType.GetElementType(), items);
                }
                Type itemType = GetListItemType(targetType);
                if (itemType != null)
                {
                    var array = CoerceArray(itemType, items);
                    var listType = targetType.IsInterface ? typeof(List<>).MakeGenericType(itemType) : targetType;
                    var list = (IList)Activator.CreateInstance(listType);
                    foreach (var item in array)
                    {
                        list.Add(item);
                    }
                    return list;
                }
            }

            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(targetType))
            {
                return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
            }
            // A value that cannot be coerced throws InvalidCastException here. Earlier steps can
            // also fail with whatever Convert, Enum.Parse, the Guid, Uri, DateTime or TimeSpan
            // parsers, or Activator throw. JsonFx 1.x instead reports coercion failures as
            // JsonTypeCoercionException.
            throw new InvalidCastException(string.Format("Cannot coerce {0} to {1}", value.GetType(), targetType));
        }

        private static object Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var result = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                    {
                        result[property.Name] = Read(property.Value);
                    }
                    return result;
                case JsonValueKind.Array:
                    return ReadArray(element);
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    int i;
                    if (element.TryGetInt32(out i))
                    {
                        return i;
                    }
                    long l;
                    if (element.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Items of one type give an array of that type; a null among value-type items, items of
        /// different types or no items at all give object[].
        /// </summary>
        private static Array ReadArray(JsonElement element)
        {
            var items = new List<object>();
            Type itemType = null;
            bool mixed = false, hasNull = false;
            foreach (var child in element.EnumerateArray())
            {
                var item = Read(child);
                items.Add(item);
                if (item == null)
                {
                    hasNull = true;
                }
                else if (itemType == null)
                {
                    itemType = item.GetType();
                }
                else if (itemType != item.GetType())
                {
                    mixed = true;
                }
            }
            if (itemType == null || mixed || (hasNull && itemType.IsValueType))
            {
                itemType = typeof(object);
            }
            var array = Array.CreateInstance(itemType, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                array.SetValue(items[i], i);
            }
            return array;
        }

        private static object CoerceEnum(Type enumType, object value)
        {
            var name = value as string;
            if (name == null)
            {
                return Enum.ToObject(enumType, Convert.ChangeType(value, Enum.GetUnderlyingType(enumType), CultureInfo.InvariantCulture));
            }
            foreach (var field in enumType.GetFields())
            {
                if (field.IsStatic && JsonNameAttribute.GetJsonName(field) == name)
                {
                    return field.GetValue(null);
                }
            }
            return Enum.Parse(enumType, name, true);
        }

        private static Array CoerceArray(Type itemType, IEnumerable items)
        {
            var list = new List<object>();
            foreach (var item in items)
            {
                list.Add(CoerceType(itemType, item));
            }
            var array = Array.CreateInstance(itemType, list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                array.SetValue(list[i], i);
            }
            return array;
        }

        private static object CoerceDictionary(Type targetType, Type keyType, Type valueType, IDictionary source)
        {
            var dictType = targetType.IsInterface ? typeof(Dictionary<,>).MakeGenericType(keyType, valueType) : targetType;
            var result = (IDictionary)Activator.CreateInstance(dictType);
            foreach (DictionaryEntry entry in source)
            {
                result[CoerceType(keyType, entry.Key)] = CoerceType(valueType, entry.Value);
            }
            return result;
        }

        private static object CoerceObject(Type targetType, IDictionary source)
        {
            var result = Activator.CreateInstance(targetType, true);
            foreach (DictionaryEntry entry in source)
            {
                var member = JsonMembers.Find(targetType, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                if (member != null)
                {
                    member.Set(result, CoerceType(member.Type, entry.Value));
                }
            }
            return result;
        }

        private static bool GetDictionaryTypes(Type type, out Type keyType, out Type valueType)
        {
            keyType = valueType = null;
            foreach (var candidate in Candidates(type))
            {
                if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                {
                    var args = candidate.GetGenericArguments();
                    keyType = args[0];
                    valueType = args[1];
                    return true;
                }
            }
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                keyType = typeof(object);
                valueType = typeof(object);
                return true;
            }
            return false;
        }

        private static Type GetListItemType(Type type)
        {
            foreach (var candidate in Candidates(type))
            {
                if (candidate.IsGenericType)
                {
                    var definition = candidate.GetGenericTypeDefinition();
                    if (definition == typeof(IList<>) || definition == typeof(ICollection<>) || definition == typeof(IEnumerable<>)
                        || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>))
                    {
                        return candidate.GetGenericArguments()[0];
                    }
                }
            }
            return null;
        }

        private static IEnumerable<Type> Candidates(Type type)
        {
            yield return type;
            foreach (var face in type.GetInterfaces())
            {
                yield return face;
            }
        }
    }
}
