using Newtonsoft.Json;

namespace Device.VeldeDor.Client.RestDTO
{
    /// <summary>
    /// The auth_info form field of every REST request; the session id is null for the login itself.
    /// </summary>
    public class AuthInfoDto
    {
        public AuthInfoDto(string sessionId)
        {
            SessionId = sessionId;
        }

        [JsonProperty("session_id")]
        public string SessionId { get; set; }
    }

    /// <summary>
    /// Parameters of /rest/Session/login.
    /// </summary>
    public class LoginRequestDto
    {
        [JsonProperty("login")]
        public string Login { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }

    public class LoginResponseDto
    {
        [JsonProperty("session_id")]
        public string SessionId { get; set; }
    }

    /// <summary>
    /// Answer of rest/Generic/get_session_data: the environment the session belongs to.
    /// </summary>
    public class SessionDataResponseDto
    {
        [JsonProperty("i_env")]
        public int IEnv { get; set; }
    }

    /// <summary>
    /// Answer of the OAuth server's /oauth/userinfo: the portal credentials of the signed-in user.
    /// </summary>
    public class UserInfoDto
    {
        [JsonProperty("credentials")]
        public CredentialsDto Credentials { get; set; }

        public class CredentialsDto
        {
            [JsonProperty("web_login")]
            public string WebLogin { get; set; }

            [JsonProperty("web_password")]
            public string WebPassword { get; set; }
        }
    }
}
