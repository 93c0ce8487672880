/*
 * A scene-bound singleton for MonoBehaviour subclasses. Instance reuses a component of type T
 * found in the loaded scenes, or else creates a GameObject to host one, and then runs
 * OnCreateInstance. Both the static Destroy and Unity's OnDestroy clear the cached reference, so
 * the next read of Instance finds or builds a new one.
 */
using UnityEngine;

namespace DrareVo.Common
{
    public abstract class NmSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// singleton instance
        /// </summary>
        protected static T instance = null;


        public static T Instance
        {
            get
            {
                // The cast makes this comparison use Unity's object equality, under which a
                // destroyed component counts as null.
                if (null == (instance as NmSingletonMono<T>))
                {
                    instance = FindObjectOfType(typeof(T)) as T;

                    if (null == (instance as NmSingletonMono<T>))
                    {
                        GameObject obj = new GameObject(typeof(T).FullName);
                        // Only objects created here survive scene loads; one found by
                        // FindObjectOfType keeps its own lifetime.
                        DontDestroyOnLoad(obj);

                        instance = obj.AddComponent<T>();
                    }

                    (instance as NmSingletonMono<T>).OnCreateInstance();
                }

                return instance;
            }
        }


        public static void Destroy()
        {
            if (instance == null)
                return;

            // This call has a different parameter count, so it resolves to
            // UnityEngine.Object.Destroy, not to this static method.
            Destroy(instance.gameObject);

            instance = null;
        }


        public virtual void Initialize()
        {

        }


        protected virtual void OnCreateInstance()
        {

        }

        protected virtual void OnDestroy()
        {
            instance = null;
        }


        public static bool IsActive { get { return (null != instance); } }
    }
}
