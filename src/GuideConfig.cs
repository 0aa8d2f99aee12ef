/*
 * Persists one-time tutorial flags in PlayerPrefs under the string keys declared here, and holds
 * static images and flags shared between scripts. GetGuideState reads a key's stored int, and
 * SetGuideState writes it as 1 unless it is already set. EXFirstAchieve is first counted up
 * through a separate EXIndex key.
 */
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public static class GuideConfig 
{
    public static Image UpgradeImg;
    public static Image GetImg;
    public static Image GetImg2;

    /// <summary>
    /// A key that was never written reads as 0 from PlayerPrefs, so an unseen guide reports false,
    /// and any non-zero value reports true.
    /// </summary>
    public static bool GetGuideState(string guide)
    {
        if (PlayerPrefs.GetInt(guide) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void SetGuideState(string guide)
    {
        if (!GetGuideState(guide))
        {
            // This key is only set once EXIndex exceeds 2. Starting from 0, three calls raise
            // EXIndex to 3, and the fourth call sets the flag.
            if (guide == GuideConfig.EXFirstAchieve)
            {
                if (PlayerPrefs.GetInt("EXIndex") > 2)
                {
                    PlayerPrefs.SetInt(guide, 1);
                }
                else
                {
                    PlayerPrefs.SetInt("EXIndex", PlayerPrefs.GetInt("EXIndex") + 1);
                }
            }
            else
            {
                PlayerPrefs.SetInt(guide, 1);
            }
        }
        
    }

    public static readonly string UserIsInit = "UserIsInit";

    public static readonly string LongPress = "LongPress";

    public static readonly string AvoidBlack = "AvoidBlack";

    public static readonly string ContinueLongPress = "ContinueLongPress";

    public static readonly string EXFirstAchieve = "EXFirstAchieve";

    public static readonly string BlackChangeSpeed = "BlackChangeSpeed";

    public static readonly string BlackChange = "BlackChange";

    public static readonly string BlackMoreLayer = "BlackMoreLayer";

    public static readonly string ShowWrite = "ShowWrite";

    public static readonly string CultivateClick1 = "CultivateClick1";

    public static readonly string CultivateClick2 = "CultivateClick2";

    public static readonly string CultivateClick3 = "CultivateClick3";

    public static readonly string WelfareClick = "WelfareClick";

    public static readonly string WelfareClick1 = "WelfareClick1";
    
    public static readonly string OrangeDiamond = "OrangeDiamond";



    public static bool IsGuide = false;

    public static bool IsHaveGuide = false;
}
