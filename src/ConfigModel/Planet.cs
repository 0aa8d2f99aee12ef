using Newtonsoft.Json;

namespace ConfigModel
{
    /// <summary>
    /// One planet row. Its keys, such as "Unlocklevel" and "Moneyweight", must match the JSON
    /// exactly.
    /// </summary>
    public class Planet
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        /// <summary>
        /// 模型类型生成数据 &#xA;需要数量可以在商城进行购买(金币方式) &#xA;
        /// </summary>
        [JsonProperty("Starmodel")]
        public string Starmodel { get; set; }

        /// <summary>
        /// 贴图类型生成数据 &#xA;需要该科技点进一步的随机获得(题目条件在关卡)zip
        /// </summary>
        [JsonProperty("Starpicture")]
        public string Starpicture { get; set; }

        /// <summary>
        /// 解锁等级(设定当等级数达到时，自动解锁所有该等级代表的类型) &#xA;
        /// </summary>
        [JsonProperty("Unlocklevel")]
        public int Unlocklevel { get; set; }

        /// <summary>
        /// 权重 &#xA;计算公式1*1*1 &#xA;(随机项*链式解锁系数*对全局经济影响的系数)
        /// </summary>
        [JsonProperty("Moneyweight")]
        public int Moneyweight { get; set; }
    }
}
