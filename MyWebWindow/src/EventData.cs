using Newtonsoft.Json.Linq;

namespace MyWebWindow
{
    /// <summary>
    /// An event sent by the page: its type, the id of the callback or handler it is meant for,
    /// a message (the text of an "error") and the page's data.
    /// </summary>
    public class EventData
    {
        public string Type { get; set; }
        public string InnerId { get; set; }
        public string Message { get; set; }
        public JToken Payload { get; set; }
    }
}
