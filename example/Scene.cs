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
        GameObject canvas = Host.Placeholder("Canvas");
        canvas.AddComponent<Canvas>();
        // The battle screen waits inactive under the canvas until a battle starts.
        canvas.transform.Find("UI_Battle").gameObject.SetActive(false);
        canvas.AddComponent<UIManager>();

        Host.Placeholder("EventSystem").AddComponent<EventSystem>();

        GameObject camera = Host.Placeholder("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Host.Placeholder("GoogleMobileAdsManager").AddComponent<GoogleMobileAdsManager>();
        Host.Placeholder("ADManager").AddComponent<ADManager>();
        Host.Placeholder("GlobalGuide").AddComponent<GlobalGuide>();

        GameObject splash = Host.Placeholder("Splash");
        splash.AddComponent<StartManager>();
        splash.AddComponent<GameStart>().enabled = false;
    }
}
