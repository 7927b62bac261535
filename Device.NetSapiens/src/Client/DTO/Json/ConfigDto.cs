using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// One row of a uiconfig read.
    /// </summary>
    public class ConfigDto
    {
        [JsonProperty("config_name")]
        public string ConfigName { get; set; }

        [JsonProperty("config_value")]
        public string ConfigValue { get; set; }
    }
}
