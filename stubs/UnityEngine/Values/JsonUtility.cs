// Part of the Unity engine stand-in: JsonUtility, JSON over the fields the engine's serializer would keep.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity's rules: public or [SerializeField] instance fields (not readonly, const or
    /// [NonSerialized]) of primitive, string, enum, [Serializable] class/struct, engine value
    /// type, one-dimensional array or List&lt;T&gt; type. Properties and dictionaries are left out;
    /// a field's declared type decides what is written; nesting stops after 10 levels.
    /// </summary>
    public static class JsonUtility
    {
        private const int MaxDepth = 10;
        private static readonly Assembly engineAssembly = typeof(JsonUtility).Assembly;

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
                return "";
            Type type = obj.GetType();
            if (!IsObjectType(type))
                return "{}";
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, type, obj, prettyPrint, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            if (type == null)
                throw new ArgumentNullException("type");
            if (DerivesFrom(type, "UnityEngine.MonoBehaviour") || DerivesFrom(type, "UnityEngine.ScriptableObject"))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object result = Create(type);
            ReadObject(Parse(json), type, result);
            return result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
                return;
            if (objectToOverwrite == null)
                throw new ArgumentNullException("objectToOverwrite");
            ReadObject(Parse(json), objectToOverwrite.GetType(), objectToOverwrite);
        }

        // ---- which fields and types ----

        private static bool DerivesFrom(Type type, string fullName)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.FullName == fullName)
                    return true;
            return false;
        }

        private static bool IsEngineClass(Type type)
        {
            return !type.IsValueType && type.Assembly == engineAssembly;
        }

        private static bool IsObjectType(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
                return false;
            if (type.IsArray || typeof(IEnumerable).IsAssignableFrom(type))
                return false;
            return !IsEngineClass(type);
        }

        private static bool IsScalar(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string);
        }

        private static bool IsSerializableStruct(Type type)
        {
            if (type.IsAbstract || type.IsGenericTypeDefinition || type.IsPointer)
                return false;
            if (typeof(IDictionary).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
                return false;
            if (DerivesFrom(type, "UnityEngine.Object"))
                return false;
            if (type.IsValueType && type.Assembly == engineAssembly)
                return true;
            return type.IsDefined(typeof(SerializableAttribute), false) && !IsEngineClass(type);
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray)
                return type.GetArrayRank() == 1 ? type.GetElementType() : null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return type.GetGenericArguments()[0];
            return null;
        }

        private static bool IsSupported(Type type)
        {
            if (IsScalar(type))
                return true;
            Type element = ElementType(type);
            if (element != null)
                return ElementType(element) == null && (IsScalar(element) || IsSerializableStruct(element));
            return IsSerializableStruct(type);
        }

        private static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (IsEngineClass(t))
                    break;
                chain.Insert(0, t);
            }
            bool allFields = type.IsValueType && type.Assembly == engineAssembly;
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!allFields && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                        continue;
                    if (f.IsDefined(typeof(CompilerGeneratedAttribute), false) && !f.IsDefined(typeof(SerializeField), true))
                        continue;
                    if (IsSupported(f.FieldType))
                        fields.Add(f);
                }
            }
            return fields;
        }

        private static object Create(Type type)
        {
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // ---- writing ----

        private static void NewLine(StringBuilder sb, bool pretty, int indent)
        {
            if (!pretty)
                return;
            sb.Append('\n');
            sb.Append(' ', indent * 4);
        }

        private static void WriteObject(StringBuilder sb, Type type, object value, bool pretty, int depth)
        {
            if (value == null)
                value = Create(type);
            List<FieldInfo> fields = depth > MaxDepth ? new List<FieldInfo>() : SerializedFields(type);
            if (fields.Count == 0)
            {
                sb.Append("{}");
                return;
            }
            sb.Append('{');
            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                NewLine(sb, pretty, depth + 1);
                WriteString(sb, fields[i].Name);
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, fields[i].FieldType, fields[i].GetValue(value), pretty, depth + 1);
            }
            NewLine(sb, pretty, depth);
            sb.Append('}');
        }

        private static void WriteValue(StringBuilder sb, Type type, object value, bool pretty, int depth)
        {
            if (type == typeof(string))
            {
                WriteString(sb, (string)value ?? "");
                return;
            }
            if (type.IsEnum)
            {
                sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                return;
            }
            if (type.IsPrimitive)
            {
                WritePrimitive(sb, value);
                return;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                IList list = value as IList;
                if (list == null || list.Count == 0)
                {
                    sb.Append("[]");
                    return;
                }
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                        sb.Append(',');
                    NewLine(sb, pretty, depth + 1);
                    WriteValue(sb, element, list[i], pretty, depth + 1);
                }
                NewLine(sb, pretty, depth);
                sb.Append(']');
                return;
            }
            WriteObject(sb, type, value, pretty, depth);
        }

        private static void WritePrimitive(StringBuilder sb, object value)
        {
            if (value is bool)
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (value is float)
            {
                sb.Append(FloatText(((float)value).ToString("R", CultureInfo.InvariantCulture)));
            }
            else if (value is double)
            {
                sb.Append(FloatText(((double)value).ToString("R", CultureInfo.InvariantCulture)));
            }
            else if (value is char)
            {
                sb.Append(((int)(char)value).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        private static string FloatText(string text)
        {
            foreach (char c in text)
                if (c == '.' || c == 'E' || c == 'e' || c == 'N' || c == 'I')
                    return text;
            return text + ".0";
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- reading ----

        private static JsonElement Parse(string json)
        {
            JsonDocumentOptions options = new JsonDocumentOptions();
            options.AllowTrailingCommas = true;
            options.CommentHandling = JsonCommentHandling.Skip;
            JsonElement root;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json, options))
                    root = doc.RootElement.Clone();
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            if (root.ValueKind != JsonValueKind.Object)
                throw new ArgumentException("JSON must represent an object type.");
            return root;
        }

        private static void ReadObject(JsonElement obj, Type type, object target)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                JsonElement el;
                if (obj.TryGetProperty(f.Name, out el))
                    f.SetValue(target, ReadValue(el, f.FieldType, f.GetValue(target)));
            }
        }

        private static object ReadValue(JsonElement el, Type type, object existing)
        {
            if (type == typeof(string))
            {
                switch (el.ValueKind)
                {
                    case JsonValueKind.String: return el.GetString();
                    case JsonValueKind.Null: return null;
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return el.GetRawText();
                    default: return existing;
                }
            }
            if (type == typeof(bool))
            {
                if (el.ValueKind == JsonValueKind.True || el.ValueKind == JsonValueKind.False)
                    return el.GetBoolean();
                if (el.ValueKind == JsonValueKind.Number)
                    return el.GetDouble() != 0.0;
                return existing;
            }
            if (type.IsEnum || type.IsPrimitive)
            {
                if (el.ValueKind != JsonValueKind.Number)
                    return existing;
                return ReadNumber(el, type);
            }
            Type element = ElementType(type);
            if (element != null)
            {
                if (el.ValueKind != JsonValueKind.Array)
                    return existing;
                IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement item in el.EnumerateArray())
                    items.Add(ReadValue(item, element, null) ?? (element.IsValueType ? Activator.CreateInstance(element) : null));
                if (!type.IsArray)
                    return items;
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (el.ValueKind != JsonValueKind.Object)
                return existing;
            object target = existing ?? Create(type);
            ReadObject(el, type, target);
            return target;
        }

        private static object ReadNumber(JsonElement el, Type type)
        {
            Type t = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
            object number;
            long l;
            ulong ul;
            if (t == typeof(float))
                number = (float)el.GetDouble();
            else if (t == typeof(double))
                number = el.GetDouble();
            else if (t == typeof(ulong) && el.TryGetUInt64(out ul))
                number = ul;
            else if (el.TryGetInt64(out l))
                number = Convert.ChangeType(t == typeof(char) ? (object)(int)l : l, t == typeof(char) ? typeof(int) : t, CultureInfo.InvariantCulture);
            else
                number = Convert.ChangeType(Math.Truncate(el.GetDouble()), t == typeof(char) ? typeof(int) : t, CultureInfo.InvariantCulture);
            if (t == typeof(char))
                number = (char)(int)number;
            if (type.IsEnum)
                return Enum.ToObject(type, number);
            return number;
        }
    }
}
