/*
 * Maps the organizations list requested with callingData. Besides id and name, each item carries
 * the XSI domain and endpoints, and WebexProvider takes the actions endpoint of the first
 * organization as the login server.
 */
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class ListOfOrganizationsDto : GenericItemsDto<ListOfOrganizationsDto.ItemDto> {
    public class ItemDto {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
        [JsonProperty("created")]
        public string Created { get; set; }
        [JsonProperty("xsiDomain")]
        public string XsiDomain { get; set; }
        [JsonProperty("xsiActionsEndpoint")]
        public string XsiActionsEndpoint { get; set; }
        [JsonProperty("xsiEventsEndpoint")]
        public string XsiEventsEndpoint { get; set; }
        [JsonProperty("xsiEventsChannelEndpoint")]
        public string XsiEventsChannelEndpoint { get; set; }
    }
}
}
