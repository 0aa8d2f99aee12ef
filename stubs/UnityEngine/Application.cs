// Stand-in for Unity's Application and SystemLanguage (UnityEngine): the device language, settable.
namespace UnityEngine
{
    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }
}
