using CultureUI;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The scene the host loads: its root objects as placeholders, in the order the game expects.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        Prefabs();
        GameObject canvas = Host.Placeholder("Canvas");
        canvas.AddComponent<Canvas>();
        // The level-number strip is on the canvas in the scene, so it is ready before LevelManager.Start fills it.
        canvas.AddComponent<LevelEffectManager>();
        // The battle screen waits inactive under the canvas until a battle starts.
        canvas.transform.Find("UI_Battle").gameObject.SetActive(false);
        // The EX gauge's fill image starts empty; laying rings fills it.
        canvas.transform.Find("UI_Battle/Battling/EX/EXSlider/top").GetComponent<UnityEngine.UI.Image>().fillAmount = 0f;
        canvas.AddComponent<UIManager>();

        Host.Placeholder("EventSystem").AddComponent<EventSystem>();

        GameObject camera = Host.Placeholder("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Host.Placeholder("GoogleMobileAdsManager").AddComponent<GoogleMobileAdsManager>();
        Host.Placeholder("ADManager").AddComponent<ADManager>();
        Host.Placeholder("GlobalGuide").AddComponent<GlobalGuide>();

        GameObject splash = Host.Placeholder("Splash");
        // The splash image starts transparent and fades in.
        splash.AddComponent<StartManager>().BG.color = new Color(1f, 1f, 1f, 0f);
        splash.AddComponent<GameStart>().enabled = false;
    }

    /// <summary>
    /// What the editor stored in the prefabs and the game reads: the ship stands in front of the
    /// planet, and the colliders carry the tags the trigger handlers compare.
    /// </summary>
    static void Prefabs()
    {
        foreach (string weapon in new[] { "Weapon1", "Weapon2" })
            Prefab("Weapon/" + weapon).transform.position = new Vector3(0f, 0f, -15f);
        Prefab("Bullet/Bullet").tag = "Bullet";
        for (int i = 1; i <= 4; i++)
        {
            Prefab("Circle/Circle" + i).transform.Find("zhuan").tag = "Cycle";
            GameObject obstacle = Prefab("Obstacle/Obstacle" + i);
            obstacle.transform.Find("zhuan").tag = "Obstacle";
            obstacle.transform.Find("Gold").tag = "ObstacleGold";
        }
        // The menu's offline-earnings panel starts hidden; the menu shows it when something is owed.
        Prefab("UIPrefab/SynthesisUI").transform.Find("Panel/OfflinePanelBg").gameObject.SetActive(false);
    }

    static GameObject Prefab(string path)
    {
        return (GameObject)Resources.Load("Prefab/" + path);
    }
}
