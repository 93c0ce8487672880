// Part of the Unity engine stand-in: Resources.Load (prefabs become blank placeholders; text and settings come from files), TextAsset, ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = Create(type);
            so.Wake();
            return so;
        }

        /// <summary>
        /// An unknown class name gives null here with no log. Unity also logs an error that no
        /// script of that name exists.
        /// </summary>
        public static ScriptableObject CreateInstance(string className)
        {
            Type type = Resources.FindScriptableObjectType(className);
            return type == null ? null : CreateInstance(type);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        internal static ScriptableObject Create(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        // Unity wakes a scriptable object when it is created or loaded.
        internal void Wake()
        {
            CallMessage("Awake");
            CallMessage("OnEnable");
        }

        internal void Destroyed()
        {
            CallMessage("OnDisable");
            CallMessage("OnDestroy");
        }

        void CallMessage(string name)
        {
            for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e, this);
                    }
                    return;
                }
            }
        }
    }

    public static class Resources
    {
        static readonly string[] s_Extensions = { ".json", ".txt", ".xml", ".bytes" };
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_ScriptableTypes = new Dictionary<string, Type>();

        internal static void Clear()
        {
            s_Loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// A path under "Prefabs/", or one with no file, gives a blank placeholder object named after its
        /// last segment (the prefab); a file under EngineHost.ResourcesPath gives a TextAsset, or, for a .json
        /// whose requested type or file name is a ScriptableObject class, that object filled from the JSON.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            Object loaded;
            if (s_Loaded.TryGetValue(key, out loaded) && loaded)
                return loaded;
            loaded = LoadUncached(path, type);
            if (loaded)
                s_Loaded[key] = loaded;
            return loaded;
        }

        static Object LoadUncached(string path, Type type)
        {
            string leaf = path.Substring(path.LastIndexOf('/') + 1);
            string file = path.StartsWith("Prefabs/") ? null : FindFile(path);
            // A missing file gives a blank placeholder in this stub, unlike Unity, which gives
            // null for a path with no resource.
            if (file == null)
            {
                bool wantsObject = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
                if (!wantsObject)
                    return null;
                GameObject prefab = Wiring.AssetPlaceholder(leaf);
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }

            Object result;
            Type scriptable = typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) ? type
                : type == typeof(Object) ? FindScriptableObjectType(leaf) : null;
            if (scriptable != null && file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
            {
                ScriptableObject so = ScriptableObject.Create(scriptable);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                so.name = leaf;
                so.Wake();
                result = so;
            }
            else
            {
                result = new TextAsset(File.ReadAllBytes(file));
                result.name = leaf;
            }
            return type.IsInstanceOfType(result) ? result : null;
        }

        static string FindFile(string path)
        {
            string root = EngineHost.ResourcesPath;
            if (string.IsNullOrEmpty(root))
                return null;
            foreach (string ext in s_Extensions)
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file))
                    return file;
            }
            return null;
        }

        /// <summary>The ScriptableObject class of that name in the loaded assemblies, or null.</summary>
        internal static Type FindScriptableObjectType(string className)
        {
            Type found;
            if (s_ScriptableTypes.TryGetValue(className, out found) && found != null)
                return found;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == className || t.FullName == className) && !t.IsAbstract && typeof(ScriptableObject).IsAssignableFrom(t))
                        found = t;
                }
                if (found != null)
                    break;
            }
            s_ScriptableTypes[className] = found;
            return found;
        }
    }
}
