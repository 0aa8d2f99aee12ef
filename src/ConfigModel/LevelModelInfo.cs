using System.Collections.Generic;
using Newtonsoft.Json;

namespace ConfigModel
{
    /// <summary>
    /// One level row. Several fields are stored as strings in the formats described below and must
    /// be parsed by the caller.
    /// </summary>
    public class Level
    {
        [JsonProperty("Id")] public int Id { get; set; }

        /// <summary>
        /// 流程由玩家编号下标设置(1.所有该难度循环生成collection 2.1的基础上进行下文的衍生)
        /// </summary>
        [JsonProperty("CycleNum")] public int CycleNum { get; set; }

        /// <summary>
        /// 最小值中心后螺线后星球SpaceShip &#xA;1_1-2,1-3,1_2-2,1-3 &#xA;(显示的模（1_2）-需要收集的该模该对应类型的SpaceShip数量) &#xA;
        /// </summary>
        [JsonProperty("Starmodel")] public string Starmodel { get; set; }

        /// <summary>
        /// 需要收集多少此类模型(调用四种不同的模型，12个位置根据该值进行随机数量的生成;有四种单体,数值在互相加大的过程中保证不超出12,并且当12内还有剩余数量，那么进行生成下一个的类型SpaceShip)
        /// </summary>
        [JsonProperty("ModelNum")] public string ModelNum { get; set; }

        /// <summary>
        /// 障碍 &#xA;1_1 &#xA;(障碍类型-障碍出现位置)
        /// </summary>
        [JsonProperty("Obstacle")] public string Obstacle { get; set; }

        /// <summary>
        /// 消耗过关时间(-1无上限) &#xA;
        /// </summary>
        [JsonProperty("Absorption")] public string Absorption { get; set; }

        /// <summary>
        /// 是否需要旋转(1.需要0.不需要)
        /// </summary>
        [JsonProperty("Rhomb")] public int Rhomb { get; set; }

        /// <summary>
        /// 颜色id(等级由玩家等级绑定，数值等级由关卡库控制) &#xA;1001为基础色
        /// </summary>
        [JsonProperty("CenterColorId")] public int CenterColorId { get; set; }
    }

    /// <summary>
    /// Root object; the JSON must hold a "Level" array.
    /// </summary>
    public class LevelModelInfo
    {
        [JsonProperty("Level")] public List<Level> Level { get; set; }
    }
}
