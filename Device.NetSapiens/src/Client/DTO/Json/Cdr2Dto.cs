using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// One row of a cdr2 read; type 0 is outgoing, 2 missed; time_start in Unix seconds.
    /// </summary>
    public class Cdr2Dto
    {
        [JsonProperty("cdr_id")]
        public string CdrId { get; set; }

        [JsonProperty("orig_to_uri")]
        public string OrigToUri { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("time_start")]
        public long TimeStart { get; set; }

        [JsonProperty("duration")]
        public double Duration { get; set; }
    }
}
