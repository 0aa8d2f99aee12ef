using System.Collections.Generic;
using System.Linq;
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
        // The battle screen waits inactive under the canvas until a battle starts, and its result
        // screens, panels and hints wait hidden until the battle shows them.
        Transform battle = canvas.transform.Find("UI_Battle");
        battle.gameObject.SetActive(false);
        foreach (string hidden in new[] { "LittleLevel", "BigLevel", "Fail", "BlackHodeUI", "UIBall", "PauseUI",
            "TimeLimitedWelfarePanel", "TimeLimitedFlowWelfareBtn", "Battling/PlaneFrame", "Battling/BlackDesc",
            "Guide/LongPressGuide", "Guide/AvoidBlackGuide", "Guide/ContinueLongPressGuide", "Guide/EXGuide", "Guide/EXSockPrompt" })
            battle.Find(hidden).gameObject.SetActive(false);
        // The EX gauge's fill image starts empty; laying rings fills it.
        canvas.transform.Find("UI_Battle/Battling/EX/EXSlider/top").GetComponent<UnityEngine.UI.Image>().fillAmount = 0f;
        canvas.AddComponent<UIManager>();

        Host.Placeholder("EventSystem").AddComponent<EventSystem>();

        GameObject camera = Host.Placeholder("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Host.Placeholder("GoogleMobileAdsManager").AddComponent<GoogleMobileAdsManager>();
        Host.Placeholder("ADManager").AddComponent<ADManager>();
        // The guide panels wait hidden until a guide shows them; the upgrade and welfare panels
        // carry their rectangular highlight.
        Transform guide = Host.Placeholder("GlobalGuide").AddComponent<GlobalGuide>().transform;
        for (int i = 0; i < guide.childCount; i++)
            guide.GetChild(i).gameObject.SetActive(false);
        guide.Find("CultivateClickPanel").gameObject.AddComponent<RectGuidanceController>();
        guide.Find("WelfareClickPanel").gameObject.AddComponent<RectGuidanceController>();

        GameObject splash = Host.Placeholder("Splash");
        // The splash image starts transparent and fades in.
        splash.AddComponent<StartManager>().BG.color = new Color(1f, 1f, 1f, 0f);
        splash.AddComponent<GameStart>().enabled = false;
    }

    /// <summary>
    /// What the editor stored in the prefabs and the game reads: the ship stands in front of the
    /// planet, the colliders carry the tags the trigger handlers compare, panels wait hidden, and
    /// the labels that no code fills carry their language row and fonts.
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
            // The gold block shows only on the obstacles the level marks as gold.
            obstacle.transform.Find("Gold").gameObject.SetActive(false);
        }
        // The planet's centre piece waits hidden above it until the level drops it in.
        Transform centre = Prefab("Level/LevelObj").transform.Find("yuanxin");
        centre.localPosition = new Vector3(0f, 1f, 0f);
        centre.gameObject.SetActive(false);
        // The menu's offline-earnings and double-reward panels and the flowing gift start hidden;
        // the menu shows them when they are due.
        foreach (string hidden in new[] { "Panel/OfflinePanelBg", "Panel/TimeLimitedWelfarePanelBg", "Panel/TimeLimitedFlowWelfareBtn" })
            Prefab("UIPrefab/SynthesisUI").transform.Find(hidden).gameObject.SetActive(false);
        Label(Prefab("UIPrefab/SynthesisUI").transform.Find("StartBtn/Text"), 3);
        Label(Prefab("UIPrefab/SettingUI").transform.Find("Title"), 4);
    }

    /// <summary>
    /// A label that follows the language: its Language row, and a Chinese and an English font.
    /// </summary>
    static void Label(Transform label, int languageId)
    {
        label.gameObject.AddComponent<LanguageInfo>().Id = languageId;
        label.gameObject.AddComponent<FontInfo>();
    }

    static GameObject Prefab(string path)
    {
        return (GameObject)Resources.Load("Prefab/" + path);
    }

    static readonly HashSet<GameObject> s_Touching = new HashSet<GameObject>();

    /// <summary>
    /// The contacts the physics engine would report this frame, once each: diamonds meeting the
    /// ring, bullets reaching the black hole.
    /// </summary>
    public static void Contacts()
    {
        s_Touching.RemoveWhere(o => !o || !o.activeInHierarchy);
        GameObject ring = Live(PoolConfig.R_CircleOnePool, PoolConfig.R_CircleTwoPool, PoolConfig.R_CircleThreePool, PoolConfig.R_CircleFourPool).FirstOrDefault();
        foreach (GameObject diamond in Live(PoolConfig.R_DiamondPool))
            if (ring != null && s_Touching.Add(diamond))
                Host.Trigger(diamond, ring.transform.Find("zhuan").gameObject);
        foreach (GameObject hole in Live(PoolConfig.R_BlackHolePool))
            foreach (GameObject bullet in Live(PoolConfig.R_BullePool))
                if (s_Touching.Add(bullet))
                    Host.Trigger(bullet, hole);
    }

    /// <summary>
    /// The live objects of these pools.
    /// </summary>
    public static List<GameObject> Live(params string[] pools)
    {
        return pools.SelectMany(p => SingtonTemplet<GameObjectPoolManager>.Instance.GetAllActiveGameObject(p)).ToList();
    }
}
