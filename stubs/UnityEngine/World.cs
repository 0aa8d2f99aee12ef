// Stand-in for Unity's scene and player loop (UnityEngine): object registry, messages, activation, the frame, destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        // Live scene objects and behaviours, in creation order (prefab-like assets are not listed).
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();

        internal static int FrameCount;
        internal static double Now { get { return FrameCount * (double)Time.Step; } }

        // ---- messages ----

        static readonly string[] s_MessageNames =
        {
            "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy",
            "OnTriggerEnter", "OnCollisionEnter"
        };
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>
        /// Only the names in s_MessageNames are ever looked up, so other Unity messages a script
        /// declares, such as OnTriggerExit or OnCollisionStay, are never sent by this stub, unlike
        /// Unity.
        /// </summary>
        static Dictionary<string, MethodInfo> MessagesOf(Type type)
        {
            Dictionary<string, MethodInfo> map;
            if (s_Messages.TryGetValue(type, out map))
                return map;
            map = new Dictionary<string, MethodInfo>();
            foreach (string name in s_MessageNames)
            {
                // OnCollisionEnter is matched only with a Collision parameter, while Unity also
                // calls one declared without parameters.
                Type[] args = name == "OnTriggerEnter" ? new[] { typeof(Collider) }
                    : name == "OnCollisionEnter" ? new[] { typeof(Collision) } : Type.EmptyTypes;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                    if (m != null)
                    {
                        map[name] = m;
                        break;
                    }
                }
            }
            s_Messages[type] = map;
            return map;
        }

        // True when the type, or one of its bases outside the stand-in, declares a message.
        internal static bool DeclaresMessages(Type type)
        {
            foreach (MethodInfo m in MessagesOf(type).Values)
                if (m.DeclaringType.Assembly != typeof(World).Assembly)
                    return true;
            return false;
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m;
            if (!MessagesOf(mb.GetType()).TryGetValue(name, out m))
                return;
            try
            {
                m.Invoke(mb, arg == null ? null : new[] { arg });
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        // ---- activation ----

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Live && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_Live = true;
                Send(mb, "OnEnable");
            }
        }

        static void DisableLive(MonoBehaviour mb)
        {
            if (!mb.m_Live)
                return;
            mb.m_Live = false;
            Send(mb, "OnDisable");
        }

        // go and the descendants whose activeSelf chain up to go is unbroken (go's own flag and ancestors not considered).
        static List<GameObject> ActiveSubtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(go.m_Transform, list, true);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list, bool root)
        {
            if (!root && !t.m_GameObject.m_ActiveSelf)
                return;
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children.ToArray())
                Collect(c, list, false);
        }

        // go just became active in the hierarchy: Awake (first time) and OnEnable, object by object.
        internal static void Activate(GameObject go)
        {
            foreach (GameObject o in ActiveSubtree(go))
            {
                foreach (Component c in o.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && o.activeInHierarchy)
                        AwakeAndEnable(mb);
            }
        }

        // go has just stopped being active in the hierarchy: OnDisable, and its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject o in ActiveSubtree(go))
            {
                foreach (Component c in o.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        DisableLive(mb);
                        Scheduler.StopCoroutines(mb);
                    }
                }
            }
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive && !now)
                Deactivate(go);
            else if (!wasActive && now)
                Activate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Enabled)
            {
                if (mb.m_GameObject.activeInHierarchy)
                    AwakeAndEnable(mb);
            }
            else
                DisableLive(mb);
        }

        // ---- the frame ----

        internal static void Frame()
        {
            FrameCount++;
            Host.BeginFrameInput();
            MonoBehaviour[] snapshot = Behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Send(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, while Unity runs it on a fixed
            // timestep, zero or more times per frame.
            Pass(snapshot, "FixedUpdate");
            Pass(snapshot, "Update");
            Scheduler.Step();
            EngineLoop.RaiseFrameStep();
            Pass(snapshot, "LateUpdate");
            Host.EndFrameInput();
            ProcessDestroys();
        }

        static void Pass(MonoBehaviour[] snapshot, string message)
        {
            foreach (MonoBehaviour mb in snapshot)
                if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                    Send(mb, message);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj)
        {
            if ((object)obj != null && !obj.m_Destroyed && !s_PendingDestroy.Contains(obj))
                s_PendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            Objects.RemoveAll(o => o.m_Destroyed);
            Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.m_Destroyed)
                return;
            if (o is GameObject go)
                DestroyGameObject(go);
            else if (o is Transform t)
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
            else if (o is Component c)
                DestroyComponent(c);
            else
                o.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                DisableLive(mb);
                if (mb.m_Awoken)
                    Send(mb, "OnDestroy");
                Scheduler.Forget(mb);
            }
            c.m_Destroyed = true;
            c.m_GameObject.m_Components.Remove(c);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy)
                Deactivate(go);
            List<GameObject> all = new List<GameObject>();
            CollectAll(go.m_Transform, all);
            foreach (GameObject o in all)
                foreach (Component c in o.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                        Send(mb, "OnDestroy");
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null)
                parent.m_Children.Remove(go.m_Transform);
            foreach (GameObject o in all)
            {
                foreach (Component c in o.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour mb)
                        Scheduler.Forget(mb);
                }
                o.m_Destroyed = true;
            }
        }

        static void CollectAll(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children.ToArray())
                CollectAll(c, list);
        }

        // Destroys every scene object at once and forgets all pending work.
        internal static void Clear()
        {
            for (int pass = 0; pass < 10 && Objects.Count > 0; pass++)
            {
                foreach (GameObject go in Objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                        DestroyGameObject(go);
                foreach (GameObject go in Objects.ToArray())
                    if (!go.m_Destroyed)
                        DestroyGameObject(go);
            }
            Objects.Clear();
            Behaviours.Clear();
            s_PendingDestroy.Clear();
            Scheduler.Clear();
            FrameCount = 0;
        }
    }
}
