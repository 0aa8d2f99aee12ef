// Stand-in for Unity's YieldInstruction, Coroutine and WaitForSeconds (UnityEngine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;          // null, WaitForSeconds or Coroutine being waited on
        internal double m_WaitStart;     // game time at the yield
        internal int m_WaitFrame;        // frame of the yield; resume no earlier than the next one
        internal bool m_Done;

        internal Coroutine()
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
}
