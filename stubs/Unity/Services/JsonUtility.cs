// Stand-in for the Unity engine's UnityEngine.JsonUtility: reads JSON into the public (and
// [SerializeField]) fields of a type, with nested objects, arrays and lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return (T)Read(doc.RootElement, typeof(T));
            }
        }

        static object Read(JsonElement e, Type t)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String:
                    return t == typeof(string) ? e.GetString() : null;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return t == typeof(bool) ? (object)e.GetBoolean() : null;
                case JsonValueKind.Number:
                    object n = e.TryGetInt64(out long l) ? l : e.GetDouble();
                    if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(n, CultureInfo.InvariantCulture));
                    return t.IsPrimitive ? Convert.ChangeType(n, t, CultureInfo.InvariantCulture) : null;
                case JsonValueKind.Array:
                    Type item = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
                    if (item == null) return null;
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, item));
                    if (!t.IsArray) return list;
                    Array array = Array.CreateInstance(item, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                case JsonValueKind.Object:
                    if (t.IsPrimitive || t == typeof(string) || t.IsArray) return null;
                    object o = Activator.CreateInstance(t, true);
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        // A field of a custom class or struct type is filled here whether or not
                        // that type is marked [Serializable], unlike Unity, which leaves fields of
                        // unmarked custom types unset.
                        if (f != null && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                            f.SetValue(o, Read(p.Value, f.FieldType));
                    }
                    return o;
            }
            return null;
        }
    }
}
