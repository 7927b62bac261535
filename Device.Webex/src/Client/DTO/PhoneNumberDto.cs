/*
 * Typed phone number entry shared by people and profile responses.
 */
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class PhoneNumberDto {
    [JsonProperty("type")]
    public string Type { get; set; }
    [JsonProperty("value")]
    public string Value { get; set; }
}
}
