// Replaces the NuGet package SocketIOClient.Newtonsoft.Json (not served here): the IJsonSerializer of
// SocketIOClient 3.0.6 over Newtonsoft.Json, so that [JsonProperty] names hold for what is sent and read.
using System.Collections.Generic;
using Newtonsoft.Json;
using SocketIOClient.JsonSerializer;

namespace SocketIOClient.Newtonsoft.Json
{
    public class NewtonsoftJsonSerializer : IJsonSerializer
    {
        public JsonSerializeResult Serialize(object[] data)
        {
            return new JsonSerializeResult { Json = JsonConvert.SerializeObject(data), Bytes = new List<byte[]>() };
        }

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public T Deserialize<T>(string json, IList<byte[]> incomingBytes)
        {
            return Deserialize<T>(json);
        }
    }
}
