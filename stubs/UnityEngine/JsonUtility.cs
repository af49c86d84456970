// Stand-in for Unity's engine (UnityEngine.JsonUtility): plain; FromJson fills public and [SerializeField]
// fields (of the type and its base types) whose names match JSON keys: numbers, bools, strings, enums (as
// numbers), arrays, List<T>, structs and [Serializable] classes. Other fields and unmatched keys are left alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                // A root type derived from Object or an array or List root is filled here like any
                // other type, unlike Unity, which throws an ArgumentException for both and fills
                // MonoBehaviour-derived objects only through FromJsonOverwrite.
                return (T)Read(document.RootElement, typeof(T), null);
            }
        }

        private static object Read(JsonElement e, Type type, object existing)
        {
            if (e.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? existing : null;
            }
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
            if (type == typeof(bool))
            {
                return e.GetBoolean();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, e.GetInt64());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(e.GetDouble(), type);
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                {
                    array.SetValue(Read(item, element, null), i++);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Read(item, element, null));
                }
                return list;
            }
            object target = existing ?? Activator.CreateInstance(type, true);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    JsonElement value;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && Serializable(f.FieldType) && e.TryGetProperty(f.Name, out value))
                    {
                        try
                        {
                            f.SetValue(target, Read(value, f.FieldType, f.GetValue(target)));
                        }
                        catch (Exception x) when (x is InvalidOperationException || x is FormatException
                            || x is OverflowException || x is InvalidCastException)
                        {
                            // A JSON value of another kind than the field: the field keeps its value.
                        }
                    }
                }
            }
            return target;
        }

        private static bool Serializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                return true;
            }
            if (type.IsArray)
            {
                // Jagged arrays and nested lists pass this check in the stub, unlike Unity, whose
                // serializer skips fields of such nested container types.
                return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(type.GetGenericArguments()[0]);
            }
            return (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false))
                && !typeof(Object).IsAssignableFrom(type) && !type.IsGenericType;
        }
    }
}
