/*
 * Holds one call event as read from or written to JSON: the call and parent call identifiers, the
 * action, the parties and their origin, the direction and extra information.
 */
namespace Addins.MirageAddin
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Every property must appear in the JSON, though its value may be null; if one is missing,
    /// Newtonsoft deserialization throws.
    /// </summary>
    [JsonObject(ItemRequired = Required.AllowNull)]
    internal struct EventInfo
    {
        public string CallId
        {
            get;
            set;
        }

        public string ParentCallId
        {
            get;
            set;
        }

        public string Action
        {
            get;
            set;
        }

        public string From
        {
            get;
            set;
        }

        public string To
        {
            get;
            set;
        }

        public string Internal
        {
            get;
            set;
        }

        public string OriginFrom
        {
            get;
            set;
        }

        public string OriginTo
        {
            get;
            set;
        }

        public string Direction
        {
            get;
            set;
        }

        public string Extrainfo
        {
            get;
            set;
        }
    }
}
