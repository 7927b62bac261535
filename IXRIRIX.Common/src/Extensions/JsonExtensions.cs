using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IXRIRIX.Common.Extensions
{
    public static class JsonExtensions
    {
        public static string SerializeToJson(this object o, Formatting formatting = Formatting.None, JsonSerializerSettings settings = null)
            => JsonConvert.SerializeObject(o, formatting, settings ?? new JsonSerializerSettings());

        public static T DeserializeFromJson<T>(this string json, JsonSerializerSettings settings = null)
            => JsonConvert.DeserializeObject<T>(json, settings ?? new JsonSerializerSettings());

        public static bool TryDeserializeJson<T>(this string json, out T result)
        {
            try
            {
                result = JsonConvert.DeserializeObject<T>(json);
                // The text "null" parses without error but still returns false, because a null
                // result counts as failure.
                return result != null;
            }
            catch (JsonException)
            {
                // Only JsonException is caught; any other exception reaches the caller.
                result = default;
                return false;
            }
        }

        public static bool IsValidJson(this string json)
        {
            try
            {
                JToken.Parse(json);
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }
    }
}
