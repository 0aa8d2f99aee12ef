/*
 * On the first Awake, keeps one persistent ReadConfig and has JsonManager load the Level,
 * LevelColor, TotalLevel, UnLock and Language tables. On Start it creates objects carrying
 * LevelManager, ParticleManager and UIEffectManager. Because the tables load in Awake, they exist
 * before these managers are added.
 */
using UnityEngine;

/// <summary>
/// 开启的时候，读配置表数据
/// 并且实例化了关卡控制器和粒子总控制器
/// </summary>
public class ReadConfig : MonoBehaviour
{
    private static ReadConfig instance;
    /// <summary>
    /// The property is not static, so reading it already needs a ReadConfig reference.
    /// </summary>
    public ReadConfig Instance { get { return instance; } }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A copy from a reloaded scene goes, so the tables and managers are made once.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        SingtonTemplet<JsonManager>.Instance.GetLevelModelInfo("Level");

        SingtonTemplet<JsonManager>.Instance.GetLevelColorModelInfo("LevelColor");

        SingtonTemplet<JsonManager>.Instance.GetTotalLevelModelInfo("TotalLevel");

        SingtonTemplet<JsonManager>.Instance.GetUnLockModelInfo("UnLock");

        SingtonTemplet<JsonManager>.Instance.GetLanguageModelInfo("Language");
    }
    // Start is called before the first frame update
    void Start()
    {
        // These new objects are not passed to DontDestroyOnLoad here.
        GameObject levelManganer = new GameObject();
        levelManganer.name = "levelManager";
        levelManganer.AddComponent<LevelManager>();

        GameObject particeManganer = new GameObject();
        particeManganer.name = "particeManager";
        particeManganer.AddComponent<ParticleManager>();

        GameObject uiEffectManager = new GameObject();
        uiEffectManager.name = "uiEffectManager";
        uiEffectManager.AddComponent<UIEffectManager>();

    }
}
