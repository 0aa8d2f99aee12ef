// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events): runtime listeners called in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<System.Delegate> m_Listeners = new List<System.Delegate>();

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_Listeners.Remove(call);
        }

        /// <summary>
        /// Calls every listener added before the call; listeners added or removed meanwhile take
        /// effect from the next Invoke.
        /// </summary>
        public void Invoke()
        {
            foreach (System.Delegate call in m_Listeners.ToArray())
            {
                ((UnityAction)call)();
            }
        }
    }
}
