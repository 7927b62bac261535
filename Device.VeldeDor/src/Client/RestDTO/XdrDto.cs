using System;
using Newtonsoft.Json;

namespace Device.VeldeDor.Client.RestDTO
{
    /// <summary>
    /// Parameters of /rest/Account/get_xdr_list.
    /// </summary>
    public class GetXdrListRequestDto
    {
        /// <summary>
        /// Json.NET writes these as ISO 8601. A Utc Kind adds "Z" and an Unspecified Kind adds no
        /// offset.
        /// </summary>
        [JsonProperty("from_date")]
        public DateTime FromDate { get; set; }

        [JsonProperty("to_date")]
        public DateTime ToDate { get; set; }

        /// <summary>
        /// Offset and Limit page the list: offset 0 with limit 100, then offset 100, and so on
        /// until a short page.
        /// </summary>
        [JsonProperty("limit")]
        public int Limit { get; set; }

        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("i_service")]
        public int IService { get; set; }

        [JsonProperty("i_service_type")]
        public int IServiceType { get; set; }

        /// <summary>
        /// Sent as a JSON number, not a boolean.
        /// </summary>
        [JsonProperty("show_unsuccessful")]
        public int ShowUnsuccessful { get; set; }
    }

    public class GetXdrListResponseDto
    {
        [JsonProperty("xdr_list")]
        public XdrDto[] XdrList { get; set; }

        /// <summary>One call record; bit 2 of BitFlags set and bit 3 clear marks an outgoing call.</summary>
        public class XdrDto
        {
            [JsonProperty("i_xdr")]
            public long IXdr { get; set; }

            [JsonProperty("cli")]
            public string Cli { get; set; }

            [JsonProperty("cld")]
            public string Cld { get; set; }

            [JsonProperty("bit_flags")]
            public int BitFlags { get; set; }

            /// <summary>Billed seconds.</summary>
            [JsonProperty("charged_quantity")]
            public double ChargedQuantity { get; set; }

            [JsonProperty("bill_time")]
            public DateTimeOffset BillTime { get; set; }

            /// <summary>
            /// Unix times. Disconnect minus connect gives the connected span, e.g. 1000 to 1065 is
            /// 65 s, which can differ from ChargedQuantity.
            /// </summary>
            [JsonProperty("unix_connect_time")]
            public long UnixConnectTime { get; set; }

            [JsonProperty("unix_disconnect_time")]
            public long UnixDisconnectTime { get; set; }
        }
    }
}
