using Newtonsoft.Json;

namespace Device.NetSapiens.Client.DTO.Json
{
    /// <summary>
    /// One row of an agent read: a device's entry in one call queue.
    /// </summary>
    public class AgentDto
    {
        [JsonProperty("queue_name")]
        public string QueueList { get; set; }

        [JsonProperty("entry_device")]
        public string EntryDevice { get; set; }

        [JsonProperty("entry_option")]
        public string EntryOption { get; set; }
    }
}
