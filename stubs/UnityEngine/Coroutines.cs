// Part of the Unity engine stand-in: coroutines and the yield instructions (null, WaitForSeconds, end of frame, nested, WWW, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        volatile bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        /// <summary>
        /// Only 0 or 1, unlike Unity, which reports the fraction done while loading.
        /// </summary>
        public float progress
        {
            get { return m_IsDone ? 1f : 0f; }
        }

        public int priority { get; set; }

        /// <summary>
        /// A handler added after Complete is never called, unlike Unity, which calls it at once
        /// when the operation is already done.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            m_IsDone = true;
            Action<AsyncOperation> handler = completed;
            if (handler != null)
                handler(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        // What the coroutine waits for.
        internal CoroutinePhase m_Phase;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal Func<bool> m_Until;
        internal Coroutine m_WaitingOn;

        internal Coroutine()
        {
        }
    }

    internal enum CoroutinePhase
    {
        FixedUpdate,
        Update,
        EndOfFrame
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static void Clear()
        {
            s_Running.Clear();
        }

        /// <summary>Runs the routine up to its first yield, then schedules it; null if the object is inactive.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner || owner.gameObject.m_IsAsset || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner ? owner.name : "") + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            for (int i = s_Running.Count - 1; i >= 0; i--)
            {
                Coroutine c = s_Running[i];
                if (ReferenceEquals(c.m_Owner, owner) && match(c))
                {
                    c.m_Done = true;
                    s_Running.RemoveAt(i);
                }
            }
        }

        internal static void Run(CoroutinePhase phase)
        {
            if (s_Running.Count == 0)
                return;
            int frame = Time.frameCount;
            float now = Time.time + 1e-5f;
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done || c.m_Phase != phase || c.m_ResumeFrame > frame || c.m_ResumeTime > now)
                    continue;
                if (c.m_Until != null && !c.m_Until())
                    continue;
                if (c.m_WaitingOn != null && !c.m_WaitingOn.m_Done)
                    continue;
                Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            if (c.m_Done)
                return;
            if (!c.m_Owner)
            {
                End(c);
                return;
            }
            bool more;
            try
            {
                more = c.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e, c.m_Owner);
                more = false;
            }
            if (c.m_Done)
                return;
            if (!more)
            {
                End(c);
                return;
            }
            Schedule(c, c.m_Routine.Current);
        }

        // A coroutine waiting on this one resumes as soon as it ends.
        static void End(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
            foreach (Coroutine waiter in s_Running.ToArray())
            {
                if (waiter.m_WaitingOn == c && !waiter.m_Done)
                {
                    waiter.m_WaitingOn = null;
                    Step(waiter);
                }
            }
        }

        static void Schedule(Coroutine c, object yielded)
        {
            int frame = Time.frameCount;
            c.m_Phase = CoroutinePhase.Update;
            c.m_ResumeFrame = frame + 1;
            c.m_ResumeTime = 0f;
            c.m_Until = null;
            c.m_WaitingOn = null;

            if (yielded is WaitForSeconds)
            {
                c.m_ResumeTime = Time.time + ((WaitForSeconds)yielded).m_Seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                c.m_Phase = CoroutinePhase.EndOfFrame;
                c.m_ResumeFrame = EngineHost.s_InFrame && !EngineHost.s_InEndOfFrame ? frame : frame + 1;
            }
            else if (yielded is WaitForFixedUpdate)
            {
                c.m_Phase = CoroutinePhase.FixedUpdate;
            }
            else if (yielded is Coroutine)
            {
                c.m_WaitingOn = (Coroutine)yielded;
            }
            else if (yielded is AsyncOperation)
            {
                AsyncOperation op = (AsyncOperation)yielded;
                c.m_Until = () => op.isDone;
                c.m_ResumeFrame = frame;
            }
            else if (yielded is CustomYieldInstruction)
            {
                CustomYieldInstruction wait = (CustomYieldInstruction)yielded;
                c.m_Until = () => !wait.keepWaiting;
                c.m_ResumeFrame = frame;
            }
            else if (yielded is IEnumerator)
            {
                // A nested enumerator runs as a coroutine of the same behaviour.
                Coroutine inner = Start(c.m_Owner, (IEnumerator)yielded, null);
                if (inner != null && !inner.m_Done)
                    c.m_WaitingOn = inner;
            }
        }
    }
}
