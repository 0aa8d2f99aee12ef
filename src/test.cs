using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start has an empty body, so this component does nothing when enabled.
/// </summary>
public class test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
