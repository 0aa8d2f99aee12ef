// Stand-in for Unity's coroutine and Invoke scheduling (UnityEngine): steps run on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scheduler
    {
        // Tolerance for comparing elapsed game time with a wait.
        const double Epsilon = 1e-5;

        sealed class Invocation
        {
            internal MonoBehaviour Target;
            internal string Name;
            internal MethodInfo Method;
            internal double Start;
            internal double Delay;
            internal double Rate;      // < 0: once
            internal int Frame;
            internal bool Cancelled;
        }

        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine until its next wait, or its end.
        static void Advance(Coroutine c)
        {
            try
            {
                while (!c.m_Done)
                {
                    IEnumerator top = c.m_Stack.Peek();
                    if (!top.MoveNext())
                    {
                        c.m_Stack.Pop();
                        if (c.m_Stack.Count == 0)
                            c.m_Done = true;
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator nested)
                    {
                        c.m_Stack.Push(nested);
                        continue;
                    }
                    c.m_Wait = y;
                    c.m_WaitStart = World.Now;
                    c.m_WaitFrame = World.FrameCount;
                    return;
                }
            }
            catch (Exception e)
            {
                c.m_Done = true;
                Debug.LogException(e);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (World.FrameCount <= c.m_WaitFrame)
                return false;
            if (c.m_Wait is WaitForSeconds w)
                return World.Now - c.m_WaitStart + Epsilon >= w.m_Seconds;
            if (c.m_Wait is Coroutine other)
                return other.m_Done;
            // Any other yielded value resumes the coroutine at the next frame's step, whatever it
            // is. Unity instead waits on each yield instruction's own condition, such as the end
            // of the frame or the next fixed update.
            return true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines)
                if (c.m_Owner == (object)owner)
                    c.m_Done = true;
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            MethodInfo m = null;
            for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new Invocation { Target = target, Name = methodName, Method = m, Start = World.Now, Delay = time, Rate = repeatRate, Frame = World.FrameCount });
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            foreach (Invocation i in s_Invokes)
                if (i.Target == (object)target && (methodName == null || i.Name == methodName))
                    i.Cancelled = true;
        }

        // The component is gone: its coroutines and invokes end.
        internal static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            CancelInvoke(mb, null);
        }

        // Once per frame, after Update: due invokes, then due coroutine steps.
        internal static void Step()
        {
            foreach (Invocation i in s_Invokes.ToArray())
            {
                if (i.Cancelled || i.Target.m_Destroyed || World.FrameCount <= i.Frame || World.Now - i.Start + Epsilon < i.Delay)
                    continue;
                if (i.Rate < 0)
                    i.Cancelled = true;
                else
                {
                    i.Start = World.Now;
                    i.Delay = i.Rate;
                    i.Frame = World.FrameCount;
                }
                try
                {
                    i.Method.Invoke(i.Target, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                }
            }
            s_Invokes.RemoveAll(i => i.Cancelled);

            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && Ready(c))
                    Advance(c);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_Coroutines)
                c.m_Done = true;
            s_Coroutines.Clear();
            s_Invokes.Clear();
        }
    }
}
