// Stand-in for Unity's Object (UnityEngine): names, null-like destroyed objects, Instantiate and Destroy.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.m_Name : m_Name; }
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        internal static bool IsAlive(Object o)
        {
            return (object)o != null && !o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null, bNull = (object)b == null;
            if (aNull && bNull)
                return true;
            if (bNull)
                return a.m_Destroyed;
            if (aNull)
                return b.m_Destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !IsAlive(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            World.ScheduleDestroy(obj);
        }

        /// <summary>
        /// Does nothing in this stub, while Unity moves the object into a scene that is kept when
        /// other scenes load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
