/*
 * Builds request descriptors for the XSI interface without sending anything. Each static method
 * joins a caller-supplied root segment, the shared Version and a user, call, group or call center
 * path into a relative uri, then picks the HTTP method. The root is `actions` for call and
 * settings operations and `events` for channels and subscriptions. Every result sets @params to an
 * empty string and carries any query values inside the uri itself. Requests with a body serialize
 * a model object through ToXmlElement into payload. The only shared state is the Version constant;
 * callers such as XsiCtiChannel pass the results to the client's execute methods.
 */
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using IXRIRIX.Common.Extensions;

namespace Device.Xsi.Client.Cti
{
    internal static class CtiRequests
    {
        /// <summary>
        /// Inserted as the second path segment of every uri built here, right after the root, so
        /// changing it retargets all requests at once; for example root "r" and user "u" give
        /// "/r/v2.0/user/u/calls".
        /// </summary>
        public const string Version = "v2.0";

        /// <summary>
        /// A DELETE on the call resource itself, with no body; callId is appended as given, so it
        /// has to be usable as a path segment already.
        /// </summary>
        internal static ReleaseRequest ReleaseRequest(string actions, string userId, string callId)
        {
            return new ReleaseRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/" + callId,
                method = "DELETE",
                @params = string.Empty
            };
        }

        public static RequestPayload RequestAssistanceRequest(string actions, string userId)
        {
            // Uses a fixed calls/escalate path with no call id and no body; the concrete
            // EscalateToSupervisorRequest is returned typed as the base RequestPayload.
            return new EscalateToSupervisorRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/escalate",
                method = "POST",
                @params = string.Empty
            };
        }

        /// <summary>
        /// Talk and hold below differ only in the trailing segment of the call path; both are PUTs
        /// with no body.
        /// </summary>
        internal static TalkRequest TalkRequest(string actions, string userId, string callId)
        {
            return new TalkRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/" + callId + "/talk",
                method = "PUT",
                @params = string.Empty
            };
        }

        internal static RequestPayload ConferenceRequest(string actions, string userId, string heldCallId, string consultCallId)
        {
            // The held call is listed first and the consult call second; this list is the XML
            // body, while the consult call id also ends the uri.
            var participants = new Conference
            {
                conferenceParticipantList =  new[] { new ConferenceParticipant { callId = heldCallId }, new ConferenceParticipant { callId = consultCallId } }
            };
            return new RequestPayload()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/Conference/" + consultCallId,
                method = "POST",
                payload = participants.ToXmlElement(),
                @params = string.Empty
            };
        }

        /// <summary>
        /// Both ids sit in the path, held call first and consult call after ConsultTransfer, so
        /// swapping the arguments swaps the roles of the two calls; no body is sent.
        /// </summary>
        internal static ConsultativeTransferRequest ConsultTransferRequest(string actions, string userId, string heldCallId, string consultCallId)
        {
            return new ConsultativeTransferRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/" + heldCallId + "/ConsultTransfer/" + consultCallId,
                method = "PUT",
                @params = string.Empty
            };
        }

        internal static HoldRequest HoldRequest(string actions, string userId, string callId)
        {
            return new HoldRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/" + callId + "/hold",
                method = "PUT",
                @params = string.Empty
            };
        }

        internal static BlindTransferRequest BlindTransferRequest(string actions, string userId, string callId, string address)
        {
            // Only the address is URL-encoded; for example "+100" becomes "%2b100", so the plus is
            // not read back as a space in the query string.
            return new BlindTransferRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/" + callId + "/BlindTransfer?address=" + HttpUtility.UrlEncode(address),
                method = "PUT",
                @params = string.Empty
            };
        }

        internal static TransmitDTMFRequest TransmitDtmfRequest(string actions, string userId, string callId, string digits)
        {
            // The digits are appended to the PlayDTMF query value exactly as passed, with no
            // encoding step here.
            return new TransmitDTMFRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/" + callId + "/TransmitDTMF?PlayDTMF=" + digits,
                method = "PUT",
                @params = string.Empty
            };
        }

        internal static DialRequest DialRequest(string actions, string userId, string address, string location, string locationAddress, string origin)
        {
            // The address is URL-encoded into the query string, so a '+' or '&' in it reaches the
            // server intact and does not change how the query parses.
            var uri = $"/{actions}/{Version}/user/{userId}/calls/new?address={HttpUtility.UrlEncode(address)}";
            // Location takes precedence: when location is set, it and locationAddress are appended
            // as given and origin is ignored. Otherwise a non-empty origin adds a fixed location
            // value with the encoded origin as locationAddress. With neither, the uri ends after
            // the address.
            if (!location.IsNullOrEmpty()) uri += $"&location={location}&locationAddress={locationAddress}";
            else if (!string.IsNullOrEmpty(origin)) uri += $"&location=BroadworksAnywhere&locationAddress={HttpUtility.UrlEncode(origin)}";
            return new DialRequest() { uri = uri, method = "POST", @params = string.Empty };
        }


        internal static DirectedCallPickupRequest DirectedCallPickupRequest(string actions, string userId, string address)
        {
            // POST to a fixed DirectedCallPickup path, with the target address URL-encoded into
            // the query and no body.
            return new DirectedCallPickupRequest()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/calls/DirectedCallPickup?address=" + HttpUtility.UrlEncode(address),
                method = "POST",
                @params = string.Empty
            };
        }

        /// <summary>
        /// The uri and method match add and delete, so only the body tells the server what to do;
        /// subscriptionId names the existing subscription, and expires defaults to 660.
        /// </summary>
        internal static UpdateSubscriptionRequest UpdateSubscriptionRequest(string events, EventPackage eventPackage, string userId,
            string subscriptionId, string channelSetId, string appId, int expires = 660)
        {
            // The Specified flags follow the XmlSerializer convention: eventSpecified and
            // expiresSpecified set to true make those value-type fields appear in the serialized
            // XML.
            var sub = new Subscription
            {
                @event = eventPackage,
                eventSpecified = true,
                subscriptionId = subscriptionId,
                applicationId = appId,
                Item = channelSetId,
                expires = expires,
                expiresSpecified = true
            };
            return new UpdateSubscriptionRequest()
            {
                uri = "/" + events + "/" + Version + "/user/" + userId,
                method = "POST",
                @params = string.Empty,
                payload = sub.ToXmlElement()
            };
        }

        /// <summary>
        /// Delete a personal record
        /// </summary>
        public static RequestPayload DeletePersonalRecord(string actions, string username, string id)
        {
            // The record id is appended as the last path segment unencoded, and DELETE needs no
            // body.
            var uri = "/" + actions + "/" + Version + "/user/" + username + "/directories/personal/" + id;
            return new RequestPayload()
            {
                uri = uri,
                method = "DELETE",
                @params = string.Empty
            };
        }

        public static RequestPayload SavePersonalRecordRequest(string actions,string username, Personal personal)
        {
            // POST to the personal directory collection, with the whole Personal object serialized
            // as the body rather than an id in the path.
            return new RequestPayload()
            {
                uri = "/" + actions + "/" + Version + "/user/" + username + "/directories/personal",
                method = "POST",
                @params = string.Empty,
                payload = personal.ToXmlElement()
            };
        }

        /// <summary>
        /// Unlike update and add, expires and expiresSpecified are left untouched, so the body
        /// carries only the event, subscription id, application id and channel set.
        /// </summary>
        internal static DeleteSubscriptionRequest DeleteSubscriptionRequest(string events, EventPackage eventPackage, string userId,
            string subscriptionId, string channelSetId, string appId)
        {
            var sub = new Subscription
            {
                @event = eventPackage,
                eventSpecified = true,
                subscriptionId = subscriptionId,
                applicationId = appId,
                Item = channelSetId
            };
            return new DeleteSubscriptionRequest()
            {
                uri = "/" + events + "/" + Version + "/user/" + userId,
                method = "POST",
                @params = string.Empty,
                payload = sub.ToXmlElement()
            };
        }

        /// <summary>
        /// Sends no subscriptionId. Instead it marks the target as a user through targetIdType with
        /// its Specified flag, alongside the expiry, default 660.
        /// </summary>
        internal static AddUserSubscriptionRequest AddUserSubscriptionRequest(string events, string userId,
            EventPackage eventPackage, string channelSetId, string appId, int expires = 660)
        {
            var sub = new Subscription
            {
                @event = eventPackage,
                eventSpecified = true,
                expires = expires,
                expiresSpecified = true,
                applicationId = appId,
                Item = channelSetId,
                targetIdType = EntityType.User,
                targetIdTypeSpecified = true
            };
            return new AddUserSubscriptionRequest()
            {
                uri = "/" + events + "/" + Version + "/user/" + userId,
                method = "POST",
                @params = string.Empty,
                payload = sub.ToXmlElement()
            };
        }

        /// <summary>
        /// Update BLF settings for specified user
        /// </summary>
        public static RequestPayload PostBusyLampFieldRequest(string actions, string username, BusyLampField blf)
        {
            // A PUT of the complete serialized BusyLampField, so fields absent from blf are not
            // carried in the body.
            return new RequestPayload()
            {
                uri = "/" + actions + "/" + Version + "/user/" + username + "/services/busylampfield",
                method = "PUT",
                @params = string.Empty,
                payload = blf.ToXmlElement()
            };
        }

        /// <summary>
        /// Fetch BLF settings for specified user
        /// </summary>
        internal static RequestPayload GetBusyLampFieldRequest(string actions, string username)
        {
            var uri = "/" + actions + "/" + Version + "/user/" + username + "/services/busylampfield";
            return new RequestPayload()
            {
                uri = uri,
                method = "GET",
                @params = string.Empty
            };
        }

        /// <summary>
        /// Return active calls for the specified user
        /// </summary>
        public static RequestPayload GetCallsRequest(string actions, string userId)
        {
            var uri = $"/{actions}/{Version}/user/{userId}/calls";
            return new RequestPayload { uri = uri, method = "GET", @params= string.Empty };
        }

        public static RequestPayload GetDispositionCodesRequest(string actions, string userId)
        {
            // Goes under callcenter/{userId} rather than user/{userId}, unlike most paths here.
            var uri = $"/{actions}/{Version}/callcenter/{userId}/profile/dispositioncodes";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        public static RequestPayload GetSupervisorsRequest(string actions, string username)
        {
            var uri = $"/{actions}/{Version}/user/{username}/directories/supervisors";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        public static RequestPayload GetEnterpriseUnavailableCodesRequest(string actions, string groupId, string entId)
        {
            // This and the service-provider variant share the group path and differ only in the
            // query key, enterpriseId or serviceProviderId; the id value is inserted unencoded.
            var uri = $"/{actions}/{Version}/group/{groupId}/services/callcenter/unavailablecodes?enterpriseId={entId}";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        public static RequestPayload GetServiceProviderUnavailableCodesRequest(string actions, string groupId, string serviceProviderId)
        {
            var uri = $"/{actions}/{Version}/group/{groupId}/services/callcenter/unavailablecodes?serviceProviderId={serviceProviderId}";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        public static RequestPayload GetAcdDnisRequest(string actions, string userId)
        {
            var uri = $"/{actions}/{Version}/callcenter/{userId}/profile/dnis";
            return new RequestPayload() { uri = uri, method = "GET", @params = string.Empty };
        }
        
        /// <summary>
        /// Add service for the specified user
        /// </summary>
        public static RequestPayload AddServiceRequest(string actions, string username, string name, object payload)
        {
            var uri = $"/{actions}/{Version}/user/{username}/services";
            // The body comes from payload serialized via ToXmlElement, and the uri is the services
            // collection itself.
            return new RequestPayload { uri = uri, method = "POST", @params= string.Empty, payload = payload.ToXmlElement() };
        }

        /// <summary>
        /// Delete service for the specified user
        /// </summary>
        public static RequestPayload DeleteServiceRequest(string actions, string username, string name)
        {
            // The service name becomes the last path segment; both this DELETE and the update PUT
            // below target the same uri.
            var uri = $"/{actions}/{Version}/user/{username}/services/{name}";
            return new RequestPayload { uri = uri, method = "DELETE", @params = string.Empty };
        }

        /// <summary>
        /// Update service for the specified user
        /// </summary>
        public static RequestPayload UpdateServiceRequest(string actions, string username, string name, object payload)
        {
            var uri = $"/{actions}/{Version}/user/{username}/services/{name}";
            return new RequestPayload { uri = uri, method = "PUT", @params = string.Empty, payload = payload.ToXmlElement() };
        }

        /// <summary>
        /// Return the specified service for the specified user
        /// </summary>
        internal static RequestPayload GetServicesRequest(string actions, string username, string serviceName = null)
        {
            var uri = $"/{actions}/{Version}/user/{username}/services";
            // With a null or empty serviceName the uri stays on the services collection; for
            // example "x" yields ".../services/x".
            if (!serviceName.IsNullOrEmpty()) uri += $"/{serviceName}";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        /// <summary>
        /// Return Device settings for specified user
        /// </summary>
        public static RequestPayload GetDeviceProfileRequest(string actions, string username)
        {
            var uri = $"/{actions}/{Version}/user/{username}/profile/device";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        internal static RequestPayload GetCallLogsRequest(string actions, string username)
        {
            var uri = $"/{actions}/{Version}/user/{username}/directories/calllogs";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        /// <summary>
        /// Get directory entries of the given mode for the specified user
        /// </summary>
        internal static RequestPayload GetGroupDirectoriesRequest(string actions, string username, string mode,
            int startZeroBased = 0, int count = 1000, Dictionary<string, string> filter = null)
        {
            // The API's start index is one-based, so the zero-based argument is shifted by one:
            // the defaults give "start=1&results=1000", and startZeroBased 50 gives "start=51".
            var parameters = new List<string>
            {
                $"start={startZeroBased + 1}",
                $"results={count}"
            };
            
            // Each filter entry is appended as key=value in the dictionary's enumeration order,
            // inserted as given; a null filter adds nothing.
            filter?.ForEach(f => parameters.Add(f.Key + "=" + f.Value));

            // Parameters are joined with '&' after '?', so the query always holds at least start
            // and results.
            var uri = $"/{actions}/{Version}/user/{username}/directories/{mode}?{string.Join("&", parameters)}";
            return new RequestPayload { uri = uri, method = "GET", @params = string.Empty };
        }

        internal static RequestPayload GetProfileRequest(string actions, string userId)
        {
            return new RequestPayload()
            {
                uri = "/" + actions + "/" + Version + "/user/" + userId + "/profile",
                method = "GET",
                @params = string.Empty
            };
        }

        /// <summary>
        /// A channel is created under the events root with no user in the path; the defaults are
        /// expires 660, weight 100 and priority 1, each with its Specified flag set so it is
        /// serialized.
        /// </summary>
        internal static AddChannelRequest AddChannelRequest(string events, string channelSetId, int expires = 660, int weight = 100, int priority = 1)
        {
            return new AddChannelRequest()
            {
                uri = "/" + events + "/" + Version + "/channel",
                method = "POST",
                @params = string.Empty,
                payload = new Channel { channelSetId = channelSetId, priority = priority, prioritySpecified = true, weight = weight, weightSpecified = true, expires = expires, expiresSpecified = true }.ToXmlElement()
            };
        }

        /// <summary>
        /// Update call center settings
        /// </summary>
        public static RequestPayload CallCenterRequest(string actions, string username, CallCenter cc)
        {
            return new RequestPayload
            {
                uri = $"/{actions}/{Version}/user/{username}/services/callcenter",
                method = "PUT",
                @params = string.Empty,
                payload = cc.ToXmlElement()
            };
        }

        public static RequestPayload SetDispositionCodeRequest(string actions, string username, string outcome, string callId = null)
        {
            // With no callId the disposition code goes to calls/dispositioncode/{outcome}; with
            // one, the call id is inserted before dispositioncode. The outcome is placed in the
            // path unencoded in both forms.
            var uri = callId.IsNullOrEmpty()
                ? $"/{actions}/{Version}/user/{username}/calls/dispositioncode/{outcome}"
                : $"/{actions}/{Version}/user/{username}/calls/{callId}/dispositioncode/{outcome}";
            return new RequestPayload { uri = uri, method = "PUT", @params = string.Empty };
        }

        public static RequestPayload ChangePasswordRequest(string actions, string username, string oldPassword, string newPassword)
        {
            // Both passwords travel in the XML body of the PUT rather than in the uri.
            var portal = new Portal
            {
                newPassword = newPassword,
                oldPassword = oldPassword
            };
            return new RequestPayload
            {
                uri = $"/{actions}/{Version}/user/{username}/profile/password/portal",
                method = "PUT",
                @params = string.Empty,
                payload = portal.ToXmlElement()
            };
        }
    }
}
