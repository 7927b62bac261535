using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// One row of a contact read (the user's contacts, with the domain directory when asked).
    /// </summary>
    public class ContactDto
    {
        [JsonProperty("uid")]
        public string Uid { get; set; }

        [JsonProperty("user")]
        public string User { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("group")]
        public string Group { get; set; }

        [JsonProperty("site")]
        public string Site { get; set; }
    }
}
