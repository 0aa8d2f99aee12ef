/*
 * Plain data rows that Newtonsoft.Json fills from configuration JSON; none of the classes holds
 * logic or shared state. Each ModelInfo class is the object to deserialize a whole table into: it
 * has one list property whose JSON key equals the row type's name, and each element becomes one
 * row object. Rows map JSON keys to properties only through JsonProperty, so a key absent from the
 * data leaves an int at 0 and a string or list at null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/*
 * 全是表具自动生成的数据表
 */


namespace ConfigModel
{
    /// <summary>
    /// The list is null, not empty, when the JSON has no "Planet" key.
    /// </summary>
    public class PlanetModelInfo
    {
        
        [JsonProperty("Planet")]
        public List<Planet> Planet { get; set; }
    }

    public class Spaceship
    {
        
        [JsonProperty("Id")]
        public int Id { get; set; }
        
        [JsonProperty("name")]
        public string Name { get; set; }
        
        /// <summary>
        /// Keys in this table are lowercase while properties are PascalCase; the attribute strings
        /// bind them, so a property can be renamed freely but the key text must stay as the data
        /// spells it.
        /// </summary>
        [JsonProperty("needpiece")]
        public int Needpiece { get; set; }
        
        [JsonProperty("extramoney")]
        public int Extramoney { get; set; }
        
        [JsonProperty("model")]
        public string Model { get; set; }
        
        [JsonProperty("blackpicture")]
        public string Blackpicture { get; set; }
        
        [JsonProperty("realpicture")]
        public string Realpicture { get; set; }
        
        [JsonProperty("piecepicture")]
        public string Piecepicture { get; set; }
        
        [JsonProperty("quality")]
        public int Quality { get; set; }
        
        [JsonProperty("power")]
        public int Power { get; set; }
    }

    public class SpaceshipModelInfo
    {
        
        [JsonProperty("Spaceship")]
        public List<Spaceship> Spaceship { get; set; }
    }

    public class TotalLevel
    {
        
        [JsonProperty("Id")]
        public int Id { get; set; }
        
        [JsonProperty("LevelNum")]
        public int LevelNum { get; set; }
        
        /// <summary>
        /// The key string stays exactly "Positon" so it lines up with the column name in the data.
        /// </summary>
        [JsonProperty("Positon")]
        public string Positon { get; set; }
        
        [JsonProperty("ExitSpecial")]
        public int ExitSpecial { get; set; }
        
        [JsonProperty("SpecialPos")]
        public string SpecialPos { get; set; }
        
        [JsonProperty("GoldAward")]
        public int GoldAward { get; set; }
        
        [JsonProperty("FragmentAward")]
        public string FragmentAward { get; set; }
        
        [JsonProperty("ColorId")]
        public int ColorId { get; set; }
        
        [JsonProperty("Moneypercube")]
        public int Moneypercube { get; set; }
        
        [JsonProperty("Afkmoneybasic")]
        public int Afkmoneybasic { get; set; }
        
        [JsonProperty("BGColorTop")]
        public string BGColorTop { get; set; }
        
        [JsonProperty("BGColorBottom")]
        public string BGColorBottom { get; set; }
    }

    public class TotalLevelModelInfo
    {
        
        [JsonProperty("TotalLevel")]
        public List<TotalLevel> TotalLevel { get; set; }
    }

    public class UnLock
    {
        
        [JsonProperty("Id")]
        public int Id { get; set; }
        
        [JsonProperty("Button_Name")]
        public string Button_Name { get; set; }
        
        /// <summary>
        /// Stored as a plain int; a row without this key gets 0.
        /// </summary>
        [JsonProperty("Unlock_Level")]
        public int Unlock_Level { get; set; }
    }

    public class UnLockModelInfo
    {
        
        [JsonProperty("UnLock")]
        public List<UnLock> UnLock { get; set; }
    }

}
