using System.Text;
using CultureUI;
using UnityEngine;

/// <summary>
/// Analytics events ("dots") and vibration. No analytics service is linked: each event is written
/// to the log with its key/value pairs. Vibration runs only while SettingUI.IsVibrate is on.
/// </summary>
public class DotManager : SingtonTemplet<DotManager>
{
    public const string Login = "Login";
    public const string LevelThreeAd = "LevelThreeAd";
    public const string LevelThreeAd_Success = "LevelThreeAd_Success";
    public const string LevelSuccessResult = "LevelSuccessResult";
    public const string LevelContinueAd = "LevelContinueAd";
    public const string LevelContinueAd_Success = "LevelContinueAd_Success";
    public const string LevelFailResult = "LevelFailResult";
    public const string UnlockPlanet = "UnlockPlanet";
    public const string OfflineReceive = "OfflineReceive";
    public const string OfflineAd = "OfflineAd";
    public const string OfflineAd_Success = "OfflineAd_Success";
    public const string SkillUp = "SkillUp";
    public const string DoubleAd = "DoubleAd";
    public const string DoubleAd_Success = "DoubleAd_Success";
    public const string DoubleReceive = "DoubleReceive";
    public const string WelfareAd = "WelfareAd";
    public const string WelfareAd_Success = "WelfareAd_Success";
    public const string WelfareReceive = "WelfareReceive";
    private const string LevelUp = "LevelUp";

    /// <summary>
    /// keyValues alternate key, value.
    /// </summary>
    public void SDKDotRecordSend(string eventId, params object[] keyValues)
    {
        StringBuilder sb = new StringBuilder("Dot " + eventId);
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
        {
            sb.Append(" " + keyValues[i] + "=" + keyValues[i + 1]);
        }
        Debug.Log(sb.ToString());
    }

    public void SDKDotRecordLevelUpSend(int level)
    {
        SDKDotRecordSend(LevelUp, "level", level);
    }

    /// <summary>
    /// pattern is {delay, duration} in milliseconds and repeat -1 plays it once, as on Android;
    /// the device vibration here is one short fixed pulse.
    /// </summary>
    public void StartShock(long[] pattern, int repeat = -1)
    {
        if (!SettingUI.IsVibrate)
        {
            return;
        }
        Handheld.Vibrate();
    }

    /// <summary>
    /// The single pulse of StartShock ends by itself; there is nothing to stop.
    /// </summary>
    public void CancelShock()
    {
    }
}
