namespace Zalnotro.Internal
{
    using UnityEngine;

    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The SDK's listeners are called on a Java thread. Actions posted here run on Unity's main
    /// thread, in the order posted, at the next Update of a hidden object kept across scenes.
    /// </summary>
    internal class MainThreadDispatcher : MonoBehaviour
    {
        private static readonly Queue<Action> queue = new Queue<Action>();
        private static MainThreadDispatcher instance;

        /// <summary>
        /// Must be called once from the main thread before anything is posted, so the hidden
        /// object can be created.
        /// </summary>
        public static void Prepare()
        {
            if (instance != null)
                return;
            GameObject go = new GameObject("Zalnotro.MainThreadDispatcher");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<MainThreadDispatcher>();
        }

        public static void Post(Action action)
        {
            lock (queue)
            {
                queue.Enqueue(action);
            }
        }

        private void Update()
        {
            while (true)
            {
                Action action;
                lock (queue)
                {
                    if (queue.Count == 0)
                        return;
                    action = queue.Dequeue();
                }
                action();
            }
        }
    }
}
