// Part of the Unity engine stand-in: Behaviour, MonoBehaviour and the life cycle (Awake, OnEnable, Start, ..., OnDestroy), messages and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (m_GameObject != null && m_Alive)
                    Lifecycle.RefreshComponent(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_Alive && m_GameObject != null && !m_GameObject.m_IsAsset && m_GameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Coroutines

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the coroutine method of that name; only such a coroutine can be stopped by name.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)Messages.Invoke(this, method, value);
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, c => c.m_Routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, c => c.m_MethodName == methodName);
        }

        // Invoke

        public void Invoke(string methodName, float time)
        {
            Invokes.Add(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Invokes.Add(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Invokes.Cancel(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Invokes.Cancel(this, methodName);
        }

        public bool IsInvoking()
        {
            return Invokes.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Invokes.IsInvoking(this, methodName);
        }
    }

    /// <summary>Message methods found by name at any visibility (most derived first), cached per type.</summary>
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        internal static MethodInfo[] Candidates(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Cache.TryGetValue(type, out byName))
                s_Cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                HashSet<string> seen = new HashSet<string>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                            continue;
                        // An override is reached through the most derived declaration.
                        string key = m.GetParameters().Length == 0 ? "" : m.GetParameters()[0].ParameterType.FullName;
                        if (seen.Add(key))
                            list.Add(m);
                    }
                }
                byName[name] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>The method to call with value: one whose parameter takes it, else one without parameters.</summary>
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo none = null, fit = null, loose = null;
            foreach (MethodInfo m in Candidates(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                    none = none ?? m;
                else if (value != null && ps[0].ParameterType.IsInstanceOfType(value))
                    fit = fit ?? m;
                else if (value == null && !ps[0].ParameterType.IsValueType)
                    loose = loose ?? m;
            }
            return fit ?? none ?? loose;
        }

        /// <summary>Calls the method; an exception is logged, as Unity does; a coroutine method is started.</summary>
        internal static object Invoke(MonoBehaviour target, MethodInfo method, object value)
        {
            ParameterInfo[] ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
                return null;
            }
        }

        /// <summary>Calls a life-cycle or SendMessage method if the behaviour has one; true if it had.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value = null)
        {
            MethodInfo method = Find(target.GetType(), name, value);
            if (method == null)
                return false;
            object result = Invoke(target, method, value);
            IEnumerator routine = result as IEnumerator;
            if (routine != null && target && target.gameObject.activeInHierarchy)
                Coroutines.Start(target, routine, null);
            return true;
        }

        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b && Call(b, methodName, value))
                    received = true;
            }
            return received;
        }
    }

    /// <summary>
    /// Adding, waking, enabling and destroying components. Components added together (a scene build,
    /// an Instantiate, a component and the placeholders of its fields) form a batch: all are wired
    /// first, then each gets Awake and OnEnable in the order it was added.
    /// </summary>
    internal static class Lifecycle
    {
        static int s_BatchDepth;
        static readonly List<KeyValuePair<Component, bool>> s_Batch = new List<KeyValuePair<Component, bool>>();

        internal static void Reset()
        {
            s_BatchDepth = 0;
            s_Batch.Clear();
        }

        internal static void BeginBatch()
        {
            s_BatchDepth++;
        }

        internal static void EndBatch()
        {
            if (--s_BatchDepth > 0)
                return;
            // Wiring may add placeholders, which join the batch and are wired in turn.
            s_BatchDepth++;
            try
            {
                for (int i = 0; i < s_Batch.Count; i++)
                {
                    if (s_Batch[i].Value && s_Batch[i].Key)
                        Wiring.Wire(s_Batch[i].Key);
                }
            }
            finally
            {
                s_BatchDepth--;
            }
            KeyValuePair<Component, bool>[] batch = s_Batch.ToArray();
            s_Batch.Clear();
            foreach (KeyValuePair<Component, bool> entry in batch)
                entry.Key.m_InBatch = false;
            foreach (KeyValuePair<Component, bool> entry in batch)
            {
                Behaviour b = entry.Key as Behaviour;
                if (b)
                    Activate(b);
            }
        }

        internal static void Enlist(Component c, bool wire)
        {
            c.m_InBatch = true;
            BeginBatch();
            s_Batch.Add(new KeyValuePair<Component, bool>(c, wire));
            EndBatch();
        }

        /// <summary>What AddComponent would add for that type on a placeholder, or null.</summary>
        internal static Type ConcreteComponentType(Type type)
        {
            if (type == typeof(Collider))
                return typeof(BoxCollider);
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsGenericTypeDefinition || type == typeof(Transform)
                || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
                return null;
            return type;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (!go)
                return null;
            if (type == typeof(Transform))
                return go.transform;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsGenericTypeDefinition)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            BeginBatch();
            try
            {
                foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    {
                        if (needed != null && go.GetComponents(needed).Length == 0)
                            AddComponent(go, ConcreteComponentType(needed) ?? needed);
                    }
                }
                Component c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = go;
                go.m_Components.Add(c);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                    EngineHost.s_Behaviours.Add(mb);
                Animation anim = c as Animation;
                if (anim != null && go.m_IsPlaceholder)
                    anim.m_Placeholder = true;
                Enlist(c, true);
                return c;
            }
            finally
            {
                EndBatch();
            }
        }

        // Awake once the object is active, then OnEnable when enabled.
        static void Activate(Behaviour b)
        {
            if (!b || b.m_InBatch || b.m_GameObject.m_IsAsset || !b.m_GameObject.activeInHierarchy)
                return;
            MonoBehaviour mb = b as MonoBehaviour;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                if (mb != null)
                    Messages.Call(mb, "Awake");
            }
            if (b && b.m_Enabled && !b.m_OnEnableCalled && b.m_GameObject.activeInHierarchy)
            {
                b.m_OnEnableCalled = true;
                if (mb != null)
                    Messages.Call(mb, "OnEnable");
            }
        }

        static void Deactivate(Behaviour b)
        {
            if (!b.m_OnEnableCalled)
                return;
            b.m_OnEnableCalled = false;
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null)
                Messages.Call(mb, "OnDisable");
        }

        internal static void RefreshComponent(Behaviour b)
        {
            if (b.m_InBatch)
                return;
            if (b.isActiveAndEnabled)
                Activate(b);
            else
                Deactivate(b);
        }

        /// <summary>Brings the object and its children up to date after SetActive or a parent change.</summary>
        internal static void Refresh(GameObject go)
        {
            if (!go || go.m_IsAsset)
                return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (!b || b.m_InBatch)
                    continue;
                if (active)
                    Activate(b);
                else
                {
                    Deactivate(b);
                    MonoBehaviour mb = b as MonoBehaviour;
                    if (mb != null)
                        Coroutines.Stop(mb, r => true);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                Refresh(child.m_GameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is Behaviour)
                            Deactivate((Behaviour)c);
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                        Finish(c);
                    g.m_Alive = false;
                }
                Transform t = go.m_Transform;
                if (t.m_Parent != null)
                    t.m_Parent.m_Children.Remove(t);
                else
                    EngineHost.s_Roots.Remove(go);
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                    return;
                if (component is Behaviour)
                    Deactivate((Behaviour)component);
                Finish(component);
                if (component.m_GameObject != null)
                    component.m_GameObject.m_Components.Remove(component);
                return;
            }
            ScriptableObject so = obj as ScriptableObject;
            if (so != null)
                so.Destroyed();
            obj.m_Alive = false;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.m_GameObject, all);
        }

        static void Finish(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Awoken && mb.m_Alive)
                    Messages.Call(mb, "OnDestroy");
                Coroutines.Stop(mb, r => true);
                Invokes.Cancel(mb, null);
                EngineHost.s_Behaviours.Remove(mb);
            }
            c.m_Alive = false;
        }
    }

    /// <summary>Invoke and InvokeRepeating: due by game time, run after Update.</summary>
    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
            public bool Cancelled;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Clear()
        {
            s_Entries.Clear();
        }

        internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (!owner)
                return;
            s_Entries.Add(new Entry { Owner = owner, Method = method, Due = Time.time + Math.Max(0f, time), Repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            for (int i = s_Entries.Count - 1; i >= 0; i--)
            {
                Entry e = s_Entries[i];
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method))
                {
                    e.Cancelled = true;
                    s_Entries.RemoveAt(i);
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries)
            {
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method))
                    return true;
            }
            return false;
        }

        internal static void Run()
        {
            float now = Time.time + 1e-5f;
            List<Entry> due = s_Entries.FindAll(e => e.Due <= now);
            due.Sort((a, b) => a.Due.CompareTo(b.Due));
            foreach (Entry e in due)
            {
                if (e.Cancelled)
                    continue;
                if (e.Repeat >= 0f)
                    e.Due += e.Repeat > 0f ? e.Repeat : EngineHost.FrameTime;
                else
                    s_Entries.Remove(e);
                if (!e.Owner)
                {
                    s_Entries.Remove(e);
                    continue;
                }
                if (!Messages.Call(e.Owner, e.Method))
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
            }
        }
    }
}
