using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// The answer of oauth2/token; a non-empty mfa asks for a second grant with a passcode.
    /// </summary>
    public class AccessTokenDto
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("domain")]
        public string Domain { get; set; }

        [JsonProperty("expires_in")]
        public long ExpiresIn { get; set; }

        [JsonProperty("mfa")]
        public string Mfa { get; set; }

        [JsonProperty("mfa_type")]
        public string MfaType { get; set; }

        [JsonProperty("mfa_vendor")]
        public string MfaVendor { get; set; }
    }
}
