using System.Collections.Generic;
using Newtonsoft.Json;

namespace ConfigModel
{
    /// <summary>
    /// One language row. Font sizes are read as integers.
    /// </summary>
    public class Language
    {
        [JsonProperty("Id")] public int Id { get; set; }

        /// <summary>
        /// 这里废弃 &#xA;由外部进行决定 &#xA;
        /// </summary>
        [JsonProperty("Desc")] public string Desc { get; set; }

        /// <summary>
        /// 中文显示指定语言 &#xA;方便使用 &#xA;
        /// </summary>
        [JsonProperty("Chinese_Name")] public string Chinese_Name { get; set; }

        /// <summary>
        /// 中文字体大小 &#xA;方便设置不同字体大小的容器等 &#xA;
        /// </summary>
        [JsonProperty("CH_FontSize")] public int CH_FontSize { get; set; }

        /// <summary>
        /// 英文 &#xA;由外部进行决定 &#xA;
        /// </summary>
        [JsonProperty("English_Name")] public string English_Name { get; set; }

        /// <summary>
        /// 英文字体大小 &#xA;方便设置不同字体大小的容器等 &#xA;
        /// </summary>
        [JsonProperty("ENG_FontSize")] public int ENG_FontSize { get; set; }
    }

    /// <summary>
    /// Root object; the JSON must hold a "Language" array.
    /// </summary>
    public class LanguageModelInfo
    {
        [JsonProperty("Language")] public List<Language> Language { get; set; }
    }
}
