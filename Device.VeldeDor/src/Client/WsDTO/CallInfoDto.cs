using Newtonsoft.Json;

namespace Device.VeldeDor.Client.WsDTO
{
    /// <summary>
    /// Answer of the "snapshot" request and of a "calls_list" push: every call of the account.
    /// </summary>
    public class RootCallListDto
    {
        [JsonProperty("calls_list")]
        public CallInfoDto[] CallsList { get; set; }
    }

    /// <summary>
    /// A "call_info" push: one call changed.
    /// </summary>
    public class RootCallInfoDto
    {
        [JsonProperty("call_info")]
        public CallInfoDto CallInfo { get; set; }
    }

    /// <summary>
    /// One call leg. State is trying, ringing, early, connected, holding, held or terminated;
    /// Type is incoming or outgoing.
    /// </summary>
    public class CallInfoDto
    {
        [JsonProperty("call")]
        public CallDto Call { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("transport_id")]
        public string TransportId { get; set; }

        [JsonProperty("caller")]
        public PartyDto Caller { get; set; }

        [JsonProperty("callee")]
        public PartyDto Callee { get; set; }
    }

    /// <summary>
    /// Identifies a call leg: call id ("session~leg") and the leg's tag. Also the answer of "make_call".
    /// </summary>
    public class CallDto
    {
        [JsonProperty("call_id")]
        public string CallId { get; set; }

        [JsonProperty("tag")]
        public string Tag { get; set; }
    }

    public class PartyDto
    {
        /// <summary>The account id of the party, when it is an account of this system.</summary>
        [JsonProperty("account_id")]
        public string AccountId { get; set; }

        [JsonProperty("display_id")]
        public string DisplayId { get; set; }

        [JsonProperty("extension_id")]
        public string ExtensionId { get; set; }
    }
}
