/*
 * Carries a number to dial and a new call identifier, which Newtonsoft serializes to and from
 * JSON.
 */
namespace Addins.MirageAddin
{
    using Newtonsoft.Json;

    [JsonObject]
    internal struct DialParameters
    {
        public string Number
        {
            get;
            set;
        }

        public string NewCallId
        {
            get;
            set;
        }
    }
}
