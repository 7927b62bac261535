/*
 * Maps the list of calls that GetCalls returns. Each call item nests the remote party, any
 * redirections with their redirecting party, and recall details, and all of these reuse the one
 * PartyDto shape for party data.
 */
using System;
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class ListOfCallsDto : GenericItemsDto<ListOfCallsDto.ItemDto> {
    public class RecallDto {
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("party")]
        public PartyDto Party { get; set; }
    }

    /// <summary>
    /// Used for remote, redirecting and recall parties alike; privacyEnabled stays false when the
    /// field is absent.
    /// </summary>
    public class PartyDto {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("number")]
        public string Number { get; set; }
        [JsonProperty("personId")]
        public string PersonId { get; set; }
        [JsonProperty("placeId")]
        public string PlaceId { get; set; }
        [JsonProperty("privacyEnabled")]
        public bool PrivacyEnabled { get; set; }
        [JsonProperty("callType")]
        public string CallType { get; set; }
    }

    public class RedirectionDto {
        [JsonProperty("reason")]
        public string Reason { get; set; }
        [JsonProperty("redirectingParty")]
        public PartyDto RedirectingParty { get; set; }
    }

    public class ItemDto {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("callSessionId")]
        public string CallSessionId { get; set; }
        [JsonProperty("personality")]
        public string Personality { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("remoteParty")]
        public PartyDto RemoteParty { get; set; }
        /// <summary>
        /// Appearance is read as a 64-bit number, not as a string like the other identifiers.
        /// </summary>
        [JsonProperty("appearance")]
        public long Appearance { get; set; }
        /// <summary>
        /// Created and Answered are non-nullable, so a call whose JSON has no answered field keeps
        /// default(DateTimeOffset) rather than null.
        /// </summary>
        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }
        [JsonProperty("answered")]
        public DateTimeOffset Answered { get; set; }
        [JsonProperty("redirections")]
        public RedirectionDto[] Redirections { get; set; }
        [JsonProperty("recall")]
        public RecallDto Recall { get; set; }
        [JsonProperty("recordingState")]
        public string RecordingState { get; set; }
    }
}
}
