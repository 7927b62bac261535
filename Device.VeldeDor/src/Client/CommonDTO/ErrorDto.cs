using Newtonsoft.Json;

namespace Device.VeldeDor.Client.CommonDTO
{
    /// <summary>
    /// Fault body the server sends with an HTTP 500, and the error of a WebSocket reply.
    /// </summary>
    public class ErrorDto
    {
        [JsonProperty("faultcode")]
        public string Faultcode { get; set; }

        [JsonProperty("faultstring")]
        public string Faultstring { get; set; }
    }
}
