// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): the current system, selection and pointer-over state set by the Host.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // Pointer state the Host sets while the pointer is down over a named object.
        internal static GameObject s_Selected;
        internal static bool s_PointerOver;

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get { return s_Selected != null ? s_Selected : null; } }

        public bool IsPointerOverGameObject()
        {
            return s_PointerOver;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return s_PointerOver;
        }

        protected override void OnEnable()
        {
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
                current = null;
        }
    }
}
