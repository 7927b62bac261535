using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// One row of a device read: a registration (AOR) of a subscriber.
    /// </summary>
    public class DeviceDto
    {
        [JsonProperty("aor")]
        public string Aor { get; set; }

        [JsonProperty("user_agent")]
        public string UserAgent { get; set; }

        [JsonProperty("aor_user")]
        public string AorUser { get; set; }

        [JsonProperty("subscriber_name")]
        public string SubscriberName { get; set; }

        [JsonProperty("subscriber_domain")]
        public string SubscriberDomain { get; set; }

        [JsonProperty("authentication_key")]
        public string AuthenticationKey { get; set; }
    }
}
