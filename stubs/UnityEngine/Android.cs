// Part of the Unity engine stand-in: the Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJNI), calling C# stand-ins registered by Java class name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A Java object. Calls go to the C# stand-in registered for the Java class (EngineHost.RegisterJavaClass):
    /// its public method with the called name and a fitting parameter count is invoked. Static calls go to one
    /// shared stand-in per class (made with no arguments). With no stand-in, a call does nothing and returns default.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        static readonly Dictionary<string, Func<object[], object>> s_Classes = new Dictionary<string, Func<object[], object>>();
        static readonly Dictionary<string, object> s_Statics = new Dictionary<string, object>();

        readonly string m_ClassName;
        internal object m_Target;

        internal static void Register(string javaClassName, Func<object[], object> create)
        {
            lock (s_Classes)
            {
                s_Classes[javaClassName] = create;
                s_Statics.Remove(javaClassName);
            }
        }

        internal static void Clear()
        {
            lock (s_Classes)
            {
                s_Classes.Clear();
                s_Statics.Clear();
            }
        }

        /// <summary>
        /// An unregistered class name gives an object whose calls do nothing here, unlike Unity,
        /// which throws when the Java class is not found.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Func<object[], object> create;
            lock (s_Classes)
                s_Classes.TryGetValue(className, out create);
            if (create != null)
                m_Target = create(Unwrap(args ?? new object[0]));
        }

        // The static side of a class (AndroidJavaClass), or an object handed back from a stand-in.
        internal AndroidJavaObject(string className, object target, bool isStatic)
        {
            m_ClassName = className;
            m_Target = isStatic ? StaticTarget(className) : target;
        }

        static object StaticTarget(string className)
        {
            lock (s_Classes)
            {
                object target;
                if (s_Statics.TryGetValue(className, out target))
                    return target;
                Func<object[], object> create;
                if (!s_Classes.TryGetValue(className, out create))
                    return null;
                target = create(new object[0]);
                s_Statics[className] = target;
                return target;
            }
        }

        public string className
        {
            get { return m_ClassName; }
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(m_Target, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(m_Target, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(StaticTarget(m_ClassName), methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(StaticTarget(m_ClassName), methodName, args));
        }

        public T Get<T>(string fieldName)
        {
            return Convert<T>(GetMember(m_Target, fieldName));
        }

        public void Set<T>(string fieldName, T val)
        {
            SetMember(m_Target, fieldName, val);
        }

        public T GetStatic<T>(string fieldName)
        {
            object target = StaticTarget(m_ClassName);
            if (target == null && m_ClassName == UnityPlayer && fieldName == "currentActivity")
                return Convert<T>(new AndroidJavaObject("android.app.Activity", null, false));
            return Convert<T>(GetMember(target, fieldName));
        }

        public void SetStatic<T>(string fieldName, T val)
        {
            SetMember(StaticTarget(m_ClassName), fieldName, val);
        }

        /// <summary>
        /// This does nothing in this stub, while in Unity Dispose releases the Java reference the
        /// object holds.
        /// </summary>
        public void Dispose()
        {
        }

        static object Invoke(object target, string methodName, object[] args)
        {
            if (target == null)
                return null;
            args = args ?? new object[0];
            MethodInfo method = null;
            foreach (MethodInfo m in target.GetType().GetMethods(Members))
            {
                if (m.Name != methodName || m.GetParameters().Length != args.Length)
                    continue;
                if (method == null || Fits(m, args))
                    method = m;
                if (Fits(m, args))
                    break;
            }
            // A missing method is only logged here and gives null, unlike Unity, which throws an
            // AndroidJavaException.
            if (method == null)
            {
                Debug.LogError("AndroidJavaObject: no method " + methodName + " with " + args.Length + " arguments on " + target.GetType().Name);
                return null;
            }
            ParameterInfo[] ps = method.GetParameters();
            object[] passed = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                passed[i] = Pass(args[i], ps[i].ParameterType);
            return method.Invoke(method.IsStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, passed, null);
        }

        static bool Fits(MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                object a = Pass(args[i], ps[i].ParameterType);
                if (a == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(a))
                    return false;
            }
            return true;
        }

        static object Pass(object arg, Type to)
        {
            AndroidJavaObject wrapped = arg as AndroidJavaObject;
            if (wrapped != null && !to.IsInstanceOfType(wrapped))
                return wrapped.m_Target;
            if (arg != null && to.IsPrimitive && !to.IsInstanceOfType(arg) && arg is IConvertible)
            {
                try
                {
                    return System.Convert.ChangeType(arg, to);
                }
                catch (Exception)
                {
                    return arg;
                }
            }
            return arg;
        }

        static object[] Unwrap(object[] args)
        {
            object[] result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject wrapped = args[i] as AndroidJavaObject;
                result[i] = wrapped != null && wrapped.m_Target != null ? wrapped.m_Target : args[i];
            }
            return result;
        }

        static object GetMember(object target, string name)
        {
            if (target == null)
                return null;
            Type t = target.GetType();
            FieldInfo f = t.GetField(name, Members);
            if (f != null)
                return f.GetValue(f.IsStatic ? null : target);
            PropertyInfo p = t.GetProperty(name, Members);
            if (p != null)
                return p.GetValue(p.GetGetMethod().IsStatic ? null : target);
            MethodInfo getter = t.GetMethod(name, Members, null, Type.EmptyTypes, null);
            return getter == null ? null : getter.Invoke(getter.IsStatic ? null : target, null);
        }

        static void SetMember(object target, string name, object value)
        {
            if (target == null)
                return;
            Type t = target.GetType();
            FieldInfo f = t.GetField(name, Members);
            if (f != null)
            {
                f.SetValue(f.IsStatic ? null : target, Pass(value, f.FieldType));
                return;
            }
            PropertyInfo p = t.GetProperty(name, Members);
            if (p != null && p.CanWrite)
                p.SetValue(p.GetSetMethod().IsStatic ? null : target, Pass(value, p.PropertyType));
        }

        /// <summary>A stand-in's answer as T: a plain object is wrapped when T is AndroidJavaObject.</summary>
        internal static T Convert<T>(object value)
        {
            if (value == null)
                return default(T);
            if (value is T)
                return (T)value;
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value.GetType().FullName, value, false);
            if (typeof(T) == typeof(string))
                return (T)(object)value.ToString();
            try
            {
                return (T)System.Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null, true)
        {
        }
    }

    /// <summary>A C# object standing for a Java interface: a stand-in calls Invoke, which calls the C# method of that name.</summary>
    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = new AndroidJavaClass(javaInterface);
        }

        public AndroidJavaProxy(AndroidJavaClass javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            for (Type t = GetType(); t != null && t != typeof(AndroidJavaProxy); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != methodName || ps.Length != args.Length)
                        continue;
                    object[] passed = new object[args.Length];
                    for (int i = 0; i < args.Length; i++)
                    {
                        object a = args[i];
                        if (a != null && ps[i].ParameterType == typeof(AndroidJavaObject) && !(a is AndroidJavaObject))
                            a = new AndroidJavaObject(a.GetType().FullName, a, false);
                        passed[i] = a;
                    }
                    object result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, passed, null);
                    return result == null ? null : result as AndroidJavaObject ?? new AndroidJavaObject(result.GetType().FullName, result, false);
                }
            }
            Debug.LogError("AndroidJavaProxy: no method " + methodName + " on " + GetType().Name);
            return null;
        }

        public virtual AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            return Invoke(methodName, (object[])javaArgs);
        }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// This returns 0 without attaching anything, while Unity's attaches the calling thread to
        /// the Java VM.
        /// </summary>
        public static int AttachCurrentThread()
        {
            return 0;
        }

        public static int DetachCurrentThread()
        {
            return 0;
        }
    }
}
