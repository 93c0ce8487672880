/*
 * A lazily created, process-wide instance of T, built with Activator.CreateInstance on the first
 * read of Instance. T must be the deriving class itself and have a public parameterless
 * constructor, because the new object is cast back to NmSingleton<T> to run its OnCreateInstance
 * hook. Initialize is an empty hook that nothing here calls.
 */
using System;

namespace DrareVo.Common
{
    public abstract class NmSingleton<T>
    {
       /// <summary>
        /// singleton instance
        /// </summary>
        private static T instance = default(T);


        private static object _sycLock = new object();


        public static bool IsActive
        {
            get
            {
                return null != instance;
            }
        }


        public static T Instance
        {
            get
            {
                if (null == instance)
                {
                    lock (_sycLock)
                    {
                        // Checked again inside the lock, so a thread that waited behind another
                        // does not create a second object.
                        if (null == instance)
                        {
                            instance = Activator.CreateInstance<T>();
                        }
                    }

                    (instance as NmSingleton<T>).OnCreateInstance();
                }

                return instance;
            }
        }


        public virtual void Initialize()
        {

        }


        protected virtual void OnCreateInstance()
        {

        }
    }
}
