using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// A call event pushed on the socket: the originating (orig_*) and terminating (term_*) legs of one session.
    /// </summary>
    public class CallDto
    {
        /// <summary>
        /// Every field is kept as the string the event sends, with no parsing. A key missing from
        /// an event leaves its property null.
        /// </summary>
        [JsonProperty("hostname")]
        public string Hostname { get; set; }

        [JsonProperty("sessionId")]
        public string SessionId { get; set; }

        [JsonProperty("ani")]
        public string Ani { get; set; }

        [JsonProperty("dnis")]
        public string Dnis { get; set; }

        /// <summary>
        /// Kept as raw text, so any test on it compares strings.
        /// </summary>
        [JsonProperty("remove")]
        public string Remove { get; set; }

        [JsonProperty("by_callid")]
        public string ByCallid { get; set; }

        [JsonProperty("term_id")]
        public string TermId { get; set; }

        /// <summary>
        /// The two legs mirror each other, except that from_uri, from_user, from_name and req_user
        /// exist only on orig, and term_uri only on term.
        /// </summary>
        [JsonProperty("orig_call_info")]
        public string OrigCallInfo { get; set; }

        [JsonProperty("orig_callid")]
        public string OrigCallid { get; set; }

        [JsonProperty("orig_domain")]
        public string OrigDomain { get; set; }

        [JsonProperty("orig_from_uri")]
        public string OrigFromUri { get; set; }

        [JsonProperty("orig_from_user")]
        public string OrigFromUser { get; set; }

        [JsonProperty("orig_from_name")]
        public string OrigFromName { get; set; }

        [JsonProperty("orig_logi_uri")]
        public string OrigLogiUri { get; set; }

        [JsonProperty("orig_req_user")]
        public string OrigReqUser { get; set; }

        [JsonProperty("orig_to_uri")]
        public string OrigToUri { get; set; }

        [JsonProperty("orig_user")]
        public string OrigUser { get; set; }

        [JsonProperty("orig_match")]
        public string OrigMatch { get; set; }

        [JsonProperty("orig_type")]
        public string OrigType { get; set; }

        [JsonProperty("term_call_info")]
        public string TermCallInfo { get; set; }

        [JsonProperty("term_callid")]
        public string TermCallid { get; set; }

        [JsonProperty("term_domain")]
        public string TermDomain { get; set; }

        [JsonProperty("term_logi_uri")]
        public string TermLogiUri { get; set; }

        [JsonProperty("term_to_uri")]
        public string TermToUri { get; set; }

        [JsonProperty("term_user")]
        public string TermUser { get; set; }

        [JsonProperty("term_uri")]
        public string TermUri { get; set; }

        [JsonProperty("term_match")]
        public string TermMatch { get; set; }

        [JsonProperty("term_type")]
        public string TermType { get; set; }
    }
}
