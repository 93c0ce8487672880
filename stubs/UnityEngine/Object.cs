// Part of the Unity engine stand-in: UnityEngine.Object, with Unity's null rule (a destroyed object equals null).
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    /// <summary>
    /// DestroyImmediate ignores allowDestroyingAssets in this stub, while Unity refuses to destroy
    /// an asset unless it is true.
    /// </summary>
    public class Object
    {
        static int s_NextId;

        internal bool m_Alive = true;
        int m_InstanceId = Interlocked.Increment(ref s_NextId);
        string m_Name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? ""; }

        public HideFlags hideFlags { get; set; }

        // Instantiate of an object that is not part of a hierarchy (a ScriptableObject, a texture...).
        internal Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = Interlocked.Increment(ref s_NextId);
            copy.m_Alive = true;
            copy.name = name + "(Clone)";
            return copy;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o is null && other != null)
                return false;
            return CompareBaseObjects(this, o);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = lhs is null || !lhs.m_Alive;
            bool rhsNull = rhs is null || !rhs.m_Alive;
            if (lhsNull || rhsNull)
                return lhsNull && rhsNull;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !(exists is null) && exists.m_Alive;
        }

        // Destruction

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object at the end of the frame (or t seconds later).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!obj)
                return;
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
                return;
            }
            EngineHost.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj)
                Lifecycle.DestroyNow(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        /// <summary>Keeps the object's root alive across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component)
                go = ((Component)target).gameObject;
            if (!go)
                return;
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        // Instantiation

        public static Object Instantiate(Object original)
        {
            return Wiring.Clone(original, null, false);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Wiring.Clone(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Wiring.Clone(original, parent, instantiateInWorldSpace);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Object copy = Wiring.Clone(original, parent, false);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        // Search (live objects of the scene on active game objects; Unity's order is unspecified, here hierarchy order)

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindAll(type))
                return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>(FindAll(type));
            Array result = Array.CreateInstance(type.IsSubclassOf(typeof(Object)) || type == typeof(Object) ? type : typeof(Object), found.Count);
            for (int i = 0; i < found.Count; i++)
                result.SetValue(found[i], i);
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in FindAll(typeof(T)))
                found.Add((T)o);
            return found.ToArray();
        }

        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in EngineHost.AllGameObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }
    }
}
