/*
 * Carries the message and tracking id read from a Webex error response body.
 */
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class ErrorDto {
    [JsonProperty("message")]
    public string Message { get; set; }
    [JsonProperty("trackingId")]
    public string TrackingId { get; set; }
}
}
