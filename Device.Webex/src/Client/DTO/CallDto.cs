/*
 * Holds the call and session identifiers that the dial endpoint returns as JSON.
 */
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class CallDto {
    [JsonProperty("callId")]
    public string CallId { get; set; }
    [JsonProperty("callSessionId")]
    public string CallSessionId { get; set; }
}
}
