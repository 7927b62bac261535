/*
 * Request body that WebexSupplementaryClient posts, naming the Webex API URL.
 */
using Newtonsoft.Json;

namespace Device.Webex.Client.SupplementaryDTO {
public class RequestDTO {
    [JsonProperty("webex_api_url")]
    public string WebexUrl { get; set; }
}
}
