/*
 * Subscribe payload whose properties serialize to the lowercase JSON keys domain, filter, type and
 * bearer.
 */
using Newtonsoft.Json;

namespace Device.NetSapiens.Client.SocketDTO
{
    public class SubscribeDto
    {
        [JsonProperty("domain")]
        public string Domain { get; set; }

        [JsonProperty("filter")]
        public string Filter { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("bearer")]
        public string Bearer { get; set; }
    }
}
