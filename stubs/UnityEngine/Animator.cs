// Stand-in for Unity's Animator (UnityEngine): remembers the last trigger set, animates nothing.
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        internal string m_LastTrigger;

        public void SetTrigger(string name)
        {
            m_LastTrigger = name;
        }
    }
}
