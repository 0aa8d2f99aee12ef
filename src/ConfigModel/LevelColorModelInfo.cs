/*
 * Maps a JSON level color table through Newtonsoft.Json. The root object's LevelColor array
 * becomes a list of LevelColor rows, and each row holds an integer Id and three integer channel
 * values named R, G and B.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ConfigModel
{
    public class LevelColor
    {
        [JsonProperty("Id")] public int Id { get; set; }

        /// <summary>
        /// 玩家发光颜色(默认无色) &#xA;ENUM(Red,Green,Blue,None)
        /// </summary>
        [JsonProperty("ColorR")] public int ColorR { get; set; }

        /// <summary>
        /// 玩家发光颜色(默认无色) &#xA;ENUM(Red,Green,Blue,None)
        /// </summary>
        [JsonProperty("ColorG")] public int ColorG { get; set; }

        /// <summary>
        /// 玩家发光颜色(默认无色) &#xA;ENUM(Red,Green,Blue,None)
        /// </summary>
        [JsonProperty("ColorB")] public int ColorB { get; set; }
    }

    public class LevelColorModelInfo
    {
        [JsonProperty("LevelColor")] public List<LevelColor> LevelColor { get; set; }
    }
}
