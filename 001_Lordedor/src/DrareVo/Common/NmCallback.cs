/*
 * Keeps one multicast Action<object> per string key, so handlers can be registered, removed and
 * fired by name. Each change takes the entry out, edits the delegate chain and puts it back. A key
 * is dropped once its chain becomes empty, so CallbackCount counts names that still have handlers,
 * not delegates. Nothing here is synchronized.
 */
using System;
using System.Collections.Generic;

namespace DrareVo.Common
{
    public sealed class NmCallback
    {
        private Dictionary<string, Action<object>> dicCallback = new Dictionary<string, Action<object>>();


        public void AddCallback(string methodName, Action<object> callback)
        {
            Action<object> action = null;

            dicCallback.TryGetValue(methodName, out action);
            dicCallback.Remove(methodName);

            // Removing before adding means the same delegate registered twice still leaves one
            // copy. For example, two AddCallback("Hit", f) calls make RaiseCallback("Hit", x)
            // invoke f once.
            action -= callback;  // 중복 등록 방지

            action += callback;

            dicCallback.Add(methodName, action);
        }


        public void RemoveCallback(string methodName)
        {
            Action<object> action = null;
            dicCallback.TryGetValue(methodName, out action);

            if (null == action)
                return;

            dicCallback.Remove(methodName);
        }


        public void RemoveCallback(string methodName, Action<object> callback)
        {
            Action<object> action = null;
            dicCallback.TryGetValue(methodName, out action);

            if (null == action)
                return;

            dicCallback.Remove(methodName);

            action -= callback;
            dicCallback.Add(methodName, action);


            // If that was the last handler, action is now null and the key is removed rather than
            // left holding null.
            if (null != action)
                return;

            dicCallback.Remove(methodName);
        }


        public void RemoveAllCallback()
        {
            dicCallback.Clear();
        }


        public int CallbackCount { get { return dicCallback.Count; } }


        public void RaiseCallback(string methodName, object param)
        {
            Action<object> action = null;
            dicCallback.TryGetValue(methodName, out action);

            if (null == action)
                return;


            // Handlers run in the order they were added. One that throws stops the rest, and the
            // exception reaches the caller.
            action(param);
        }
    }
}
