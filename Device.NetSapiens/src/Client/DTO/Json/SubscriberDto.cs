using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// One row of a subscriber read.
    /// </summary>
    public class SubscriberDto
    {
        /// <summary>
        /// All values are strings as sent. CallidNmbr is not parsed as a number, so leading zeros
        /// or a plus sign survive.
        /// </summary>
        [JsonProperty("user")]
        public string User { get; set; }

        [JsonProperty("domain")]
        public string Domain { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("callid_nmbr")]
        public string CallidNmbr { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        [JsonProperty("group")]
        public string Group { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
