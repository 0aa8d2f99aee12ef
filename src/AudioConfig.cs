/// <summary>
/// 音效配置
/// </summary>
public class AudioConfig
{
    //音乐
    //背景音乐1
    public static string BG1 = "BG1";
    //关卡循环结束
    public static string CycleEnd = "CycleEnd";
    //点击
    public static string Hit = "Hit";
    //关卡结束
    public static string LevelEnd = "LevelEnd";
    //发射炮弹
    public static string Power = "Power";
    //指引有球的时候发射
    public static string LaunchOK = "LaunchOK";
    //剔除树木
    public static string Tree="Tree";
    //拉动发射
    public static string InputDown = "InputDown";
    /// <summary>
    /// The fields are static but not readonly, so an assignment anywhere changes the key for every
    /// later reader. Callers get the string value, not the field name; here the value is lower-case
    /// "gold" while the field is Gold.
    /// </summary>
    public static string Gold = "gold";

    //重力
    public static string HeiDong = "heidong";
    /// <summary>
    /// The values follow no single casing: EX and UseEX keep capitals while threeget and ballscale
    /// do not, so a case-sensitive match needs the exact value.
    /// </summary>
    public static string EX = "EX";
    public static string ThreeGet = "threeget";
    public static string BallScale = "ballscale";
    public static string BG2 = "BG2";
    public static string BigDiamondFracture = "bigdiamondfracture";
    public static string BlackBlast = "blackblast";
    public static string BlackFracture = "blackfracture";
    public static string UIClick = "uiclick";
    public static string UpgradeGold = "upgradegold";
    public static string Fragmentation = "fragmentation";
    public static string UseEX = "UseEX";
}
