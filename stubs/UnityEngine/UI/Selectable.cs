// Stand-in for Unity's Selectable and Button (UnityEngine.UI): the interactable flag, the button's image and its click event.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>
        /// The Image on the same object.
        /// </summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>
        /// Raised by a tap (Host.Tap) when the button is active and interactable.
        /// </summary>
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }
}
