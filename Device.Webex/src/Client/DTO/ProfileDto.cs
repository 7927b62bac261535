/*
 * Maps the signed-in user's own profile returned by GetMe. WebexProvider keys its cache and the
 * username on the first email. It uses the value of the first phone number as the internal
 * telephone and the device extension.
 */
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class ProfileDto {
    [JsonProperty("id")]
    public string Id { get; set; }
    [JsonProperty("emails")]
    public string[] Emails { get; set; }
    [JsonProperty("phoneNumbers")]
    public PhoneNumberDto[] PhoneNumbers { get; set; }
    [JsonProperty("displayName")]
    public string DisplayName { get; set; }
    [JsonProperty("nickName")]
    public string NickName { get; set; }
    [JsonProperty("firstName")]
    public string FirstName { get; set; }
    [JsonProperty("lastName")]
    public string LastName { get; set; }
    [JsonProperty("orgId")]
    public string OrgId { get; set; }
    /// <summary>
    /// Created is kept as a raw string, unlike the DateTimeOffset in people items.
    /// </summary>
    [JsonProperty("created")]
    public string Created { get; set; }
    [JsonProperty("status")]
    public string Status { get; set; }
    [JsonProperty("type")]
    public string Type { get; set; }
    [JsonProperty("avatar")]
    public string Avatar { get; set; }
}
}
