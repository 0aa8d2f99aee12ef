using UnityEngine;

/// <summary>
/// Sits disabled on the splash; StartManager enables it after the splash has shown. It creates
/// the object carrying ReadConfig, which loads the tables and then creates the level, particle
/// and UI effect managers.
/// </summary>
public class GameStart : MonoBehaviour
{
    private void Start()
    {
        GameObject readConfig = new GameObject();
        readConfig.name = "ReadConfig";
        readConfig.AddComponent<ReadConfig>();
    }
}
