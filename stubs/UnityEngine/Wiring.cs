// Part of the Unity engine stand-in: what Unity's loader does with serialized fields (scene wiring, and the deep copy of Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // [NonSerialized] is what Unity reads
namespace UnityEngine
{
    /// <summary>
    /// A scene or prefab would have filled a script's serialized fields. In their place, when a component
    /// is added (before its Awake), each null serialized field gets: for a Component type, the component
    /// of exactly that type held by a root object of the scene, else a blank child placeholder named after
    /// the field carrying that component; for GameObject, a blank child; "" for strings; empty arrays; new
    /// lists; new [Serializable] objects (filled the same way). Placeholders nest at most MaxDepth deep.
    /// </summary>
    internal static class Wiring
    {
        const int MaxDepth = 3;
        const int MaxNesting = 5;
        const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_Copied = new Dictionary<Type, FieldInfo[]>();

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(object);
        }

        /// <summary>The serialized fields of a script type (public or [SerializeField]; not static, readonly or [NonSerialized]).</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_Serialized.TryGetValue(type, out fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(DeclaredFields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                        continue;
                    if (IsSerializable(f.FieldType))
                        list.Add(f);
                }
            }
            s_Serialized[type] = fields = list.ToArray();
            return fields;
        }

        /// <summary>What Instantiate copies: the serialized fields, and all data fields of the engine's own components.</summary>
        static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_Copied.TryGetValue(type, out fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>(SerializedFields(type));
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                if (t.Assembly != typeof(Object).Assembly)
                    continue;
                foreach (FieldInfo f in t.GetFields(DeclaredFields))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                        list.Add(f);
                }
            }
            s_Copied[type] = fields = list.ToArray();
            return fields;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsElement(t.GetGenericArguments()[0]);
            if (t.IsValueType)
                return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
            return IsSerializableClass(t);
        }

        static bool IsElement(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        /// <summary>Fills the null serialized fields of a component just added (see the class comment).</summary>
        internal static void Wire(Component c)
        {
            try
            {
                Fill(c, c.GetType(), c.gameObject, 0);
            }
            catch (Exception e)
            {
                Debug.LogException(e, c);
            }
        }

        static void Fill(object target, Type type, GameObject host, int nesting)
        {
            FieldInfo[] fields = target is Object ? SerializedFields(type) : SerializedFieldsOfPlainClass(type);
            foreach (FieldInfo f in fields)
            {
                if (f.GetValue(target) != null)
                    continue;
                object value = Make(f.FieldType, f.Name, host, nesting);
                if (value != null)
                    f.SetValue(target, value);
            }
        }

        static FieldInfo[] SerializedFieldsOfPlainClass(Type type)
        {
            FieldInfo[] fields;
            if (s_Serialized.TryGetValue(type, out fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(DeclaredFields))
                {
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                        list.Add(f);
                }
            }
            s_Serialized[type] = fields = list.ToArray();
            return fields;
        }

        static object Make(Type ft, string fieldName, GameObject host, int nesting)
        {
            if (ft == typeof(string))
                return "";
            if (ft.IsArray)
                return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(ft);
            // Unity leaves a GameObject or Component field of a newly added component null. This
            // stub instead gives it a component of exactly that type from a scene root, or a new
            // placeholder child named after the field, so that Awake finds the field already set.
            if (ft == typeof(GameObject))
                return Placeholder(host, fieldName);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                Component existing = FromSceneRoots(ft);
                if (existing != null)
                    return existing;
                if (ft == typeof(Transform))
                {
                    GameObject blank = Placeholder(host, fieldName);
                    return blank == null ? null : blank.transform;
                }
                Type concrete = Lifecycle.ConcreteComponentType(ft);
                if (concrete == null)
                    return null;
                GameObject go = Placeholder(host, fieldName);
                return go == null ? null : go.AddComponent(concrete);
            }
            if (IsSerializableClass(ft) && nesting < MaxNesting)
            {
                object instance = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(ft, true)
                    : RuntimeHelpers.GetUninitializedObject(ft);
                Fill(instance, ft, host, nesting + 1);
                return instance;
            }
            return null;
        }

        static Component FromSceneRoots(Type type)
        {
            foreach (GameObject root in EngineHost.s_Roots.ToArray())
            {
                if (!root || root.m_IsPlaceholder)
                    continue;
                foreach (Component c in root.m_Components)
                {
                    if (c && c.GetType() == type)
                        return c;
                }
            }
            return null;
        }

        static GameObject Placeholder(GameObject host, string fieldName)
        {
            int depth = host.m_IsPlaceholder ? host.m_PlaceholderDepth + 1 : 1;
            if (depth > MaxDepth)
                return null;
            GameObject go = new GameObject(fieldName, host.transform, host.m_IsAsset);
            go.m_IsPlaceholder = true;
            go.m_PlaceholderDepth = depth;
            return go;
        }

        /// <summary>A blank placeholder object outside the scene, as Resources.Load gives for a prefab.</summary>
        internal static GameObject AssetPlaceholder(string name)
        {
            GameObject go = new GameObject(name, null, true);
            go.m_IsPlaceholder = true;
            return go;
        }

        // Instantiate: a deep copy of the hierarchy, with references inside it pointing at the copies.

        internal static Object Clone(Object original, Transform parent, bool worldSpace)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            Component sourceComponent = original as Component;
            if (source == null && sourceComponent != null)
                source = sourceComponent.gameObject;
            if (source == null)
            {
                return original.CloneObject();
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            Lifecycle.BeginBatch();
            try
            {
                root = CopyObjects(source, parent, map, pairs);
                root.name = source.name + "(Clone)";
                if (parent != null && worldSpace)
                {
                    root.transform.position = source.transform.position;
                    root.transform.rotation = source.transform.rotation;
                }
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    foreach (FieldInfo f in CopiedFields(pair.Key.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map, 0));
                    Behaviour b = pair.Value as Behaviour;
                    if (b != null)
                        b.m_Enabled = ((Behaviour)pair.Key).m_Enabled;
                }
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    if (pair.Value is MonoBehaviour)
                        EngineHost.s_Behaviours.Add((MonoBehaviour)pair.Value);
                    Lifecycle.Enlist(pair.Value, false);
                }
            }
            finally
            {
                Lifecycle.EndBatch();
            }
            if (sourceComponent != null)
                return map[sourceComponent] as Object;
            return root;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name, parent, parent != null && parent.gameObject.m_IsAsset);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.hideFlags = source.hideFlags;
            copy.m_IsPlaceholder = source.m_IsPlaceholder;
            copy.m_PlaceholderDepth = source.m_PlaceholderDepth;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || !c)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                cc.hideFlags = c.hideFlags;
                copy.m_Components.Add(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in st.m_Children)
                CopyObjects(child.gameObject, ct, map, pairs);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int nesting)
        {
            if (value == null)
                return null;
            Object o = value as Object;
            if (!(o is null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType)
                return value;
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(CopyValue(source.GetValue(i), map, nesting), i);
                return copy;
            }
            if (value is IList && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, nesting));
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                return Activator.CreateInstance(t, value);
            if (IsSerializableClass(t) && nesting < MaxNesting)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                {
                    foreach (FieldInfo f in bt.GetFields(DeclaredFields))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, nesting + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
