using Newtonsoft.Json;

namespace Device.VeldeDor.Client.SupplementaryDTO
{
    /// <summary>
    /// Request body of the supplementary web API: where the REST API is and the session to act with.
    /// </summary>
    public class RequestDto
    {
        [JsonProperty("veldedor_url")]
        public string VeldeDorUrl { get; set; }

        [JsonProperty("session_id")]
        public string SessionId { get; set; }

        [JsonProperty("environment")]
        public string Environment { get; set; }

        [JsonProperty("account", NullValueHandling = NullValueHandling.Ignore)]
        public string Account { get; set; }
    }

    /// <summary>
    /// One entry of /api/GetExtensionsList: an extension with the email of its account.
    /// </summary>
    public class ExtensionListExtendedItemDto
    {
        [JsonProperty("account_email")]
        public string AccountEmail { get; set; }

        [JsonProperty("extension")]
        public ExtensionDto Extension { get; set; }

        public class ExtensionDto
        {
            [JsonProperty("account_id")]
            public string AccountId { get; set; }

            /// <summary>The extension number.</summary>
            [JsonProperty("id")]
            public string Id { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("last_name")]
            public string LastName { get; set; }

            [JsonProperty("primary_group_name")]
            public string PrimaryGroupName { get; set; }
        }
    }
}
