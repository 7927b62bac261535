/*
 * Packages a request to act on a call as a CallActionRequest event whose payload holds the action,
 * the call id and optional destination and consult call ids.
 */
namespace IXRIRIX.AddinHost.Models
{
    using IXRIRIX.Common;

    public class CallActionEventModel : EventModel<CallActionEventModel.EventPayload>
    {
        /// <summary>
        /// Destination and consult call id default to null for actions that need neither.
        /// </summary>
        public CallActionEventModel(CallAction callAction, string callId, string destination = null, string consultCallId = null) : base(EventType.CallActionRequest)
        {
            Payload = new EventPayload() {
                CallAction = callAction,
                CallId = callId,
                Destination = destination,
                ConsultCallId = consultCallId,
            };
        }

        public class EventPayload
        {
            public CallAction CallAction { get; set; }

            public string CallId { get; set; }

            public string Destination { get; set; }

            public string ConsultCallId { get; set; }
        }
    }
}
