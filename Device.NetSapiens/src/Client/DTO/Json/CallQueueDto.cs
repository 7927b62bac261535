using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// One row of a callqueue list.
    /// </summary>
    public class CallQueueDto
    {
        [JsonProperty("queue_name")]
        public string QueueName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
