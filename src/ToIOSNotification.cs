/*
 * Empty component; attaching it to an object adds no behaviour.
 */
using UnityEngine;

public class ToIOSNotification : MonoBehaviour
{
}
