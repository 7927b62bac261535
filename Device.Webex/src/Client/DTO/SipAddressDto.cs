/*
 * SIP address entry for a person, with a flag marking the primary address.
 */
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class SipAddressDto {
    [JsonProperty("type")]
    public string Type { get; set; }
    [JsonProperty("value")]
    public string Value { get; set; }
    [JsonProperty("primary")]
    public bool Primary { get; set; }
}
}
