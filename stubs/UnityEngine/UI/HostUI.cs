// Stand-in host for Unity's player, UI part (UnityEngine): a player's tap on a Button, as the event system delivers a click.
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>
        /// Taps button as a player would: when it is active in the hierarchy, enabled and
        /// interactable, its onClick listeners run. As with a click on the device, an exception from
        /// a listener is logged and ends that click.
        /// </summary>
        public static void Tap(Button button)
        {
            if (!button.IsActive() || !button.interactable)
                return;
            try
            {
                button.onClick.Invoke();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
