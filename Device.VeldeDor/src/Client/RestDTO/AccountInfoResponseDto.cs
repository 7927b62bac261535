using Newtonsoft.Json;

namespace Device.VeldeDor.Client.RestDTO
{
    /// <summary>
    /// Answer of /rest/Account/get_account_info.
    /// </summary>
    public class AccountInfoResponseDto
    {
        [JsonProperty("account_info")]
        public AccountInfoDto Info { get; set; }

        public class AccountInfoDto
        {
            /// <summary>
            /// The numeric key of the account, distinct from the Id string.
            /// </summary>
            [JsonProperty("i_account")]
            public long IAccount { get; set; }

            /// <summary>The account id, its number; call events name the account by it.</summary>
            [JsonProperty("id")]
            public string Id { get; set; }

            [JsonProperty("login")]
            public string Login { get; set; }

            [JsonProperty("h323_password")]
            public string H323Password { get; set; }

            [JsonProperty("firstname")]
            public string FirstName { get; set; }

            [JsonProperty("lastname")]
            public string LastName { get; set; }

            /// <summary>
            /// Defaults to empty, so a response without the key gives zero addons. An explicit JSON
            /// null still sets null.
            /// </summary>
            [JsonProperty("assigned_addons")]
            public AssignedAddonDto[] AssignedAddons { get; set; } = new AssignedAddonDto[0];
        }

        public class AssignedAddonDto
        {
            [JsonProperty("end_user_name")]
            public string EndUserName { get; set; }
        }
    }
}
