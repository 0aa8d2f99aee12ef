using System.Collections.Generic;
using Newtonsoft.Json;

namespace ConfigModel
{
    /// <summary>
    /// One Develop row. JSON keys must match the attribute names exactly, including their spelling.
    /// </summary>
    public class Develop
    {
        [JsonProperty("Id")] public int Id { get; set; }

        /// <summary>
        /// 消耗(完整货币名+货币数量,如金币1万(根据实际游戏更改)) 一共三个条件可以不设置 &#xA;
        /// </summary>
        [JsonProperty("Costmoney")] public string Costmoney { get; set; }

        /// <summary>
        /// 等级信息 武器星级解锁1,武器星级解锁2,武器星级解锁3_4
        /// </summary>
        [JsonProperty("Lvmessege")] public string Lvmessege { get; set; }

        /// <summary>
        /// 文本信息 &#xA;可灵活使用
        /// </summary>
        [JsonProperty("Messege")] public string Messege { get; set; }

        /// <summary>
        /// 参数 解锁参数可以用于最后螺线的点
        /// </summary>
        [JsonProperty("Parameter")] public string Parameter { get; set; }
    }

    /// <summary>
    /// Root object; the JSON must hold a "Develop" array.
    /// </summary>
    public class DevelopModelInfo
    {
        [JsonProperty("Develop")] public List<Develop> Develop { get; set; }
    }
}
