/*
 * Maps the people search result from GetPeople. GetPeopleById reuses ItemDto on its own for a
 * single person, so one shape serves both list and single lookups.
 */
using System;
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class ListOfPeopleDto : GenericItemsDto<ListOfPeopleDto.ItemDto> {
    public class ItemDto {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("emails")]
        public string[] Emails { get; set; }
        /// <summary>
        /// With NullValueHandling.Ignore, a JSON null is skipped rather than assigned and the
        /// property is left out when serializing, so these properties keep their default values.
        /// </summary>
        [JsonProperty("phoneNumbers", NullValueHandling = NullValueHandling.Ignore)]
        public PhoneNumberDto[] PhoneNumbers { get; set; }
        [JsonProperty("sipAddresses")]
        public SipAddressDto[] SipAddresses { get; set; }
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
        [JsonProperty("nickName")]
        public string NickName { get; set; }
        [JsonProperty("firstName", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }
        [JsonProperty("lastName", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }
        [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
        public string Avatar { get; set; }
        [JsonProperty("orgId")]
        public string OrgId { get; set; }
        [JsonProperty("roles")]
        public string[] Roles { get; set; }
        [JsonProperty("licenses")]
        public string[] Licenses { get; set; }
        /// <summary>
        /// Unlike LastActivity, these are non-nullable, so an absent field leaves
        /// default(DateTimeOffset).
        /// </summary>
        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }
        [JsonProperty("lastModified")]
        public DateTimeOffset LastModified { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("invitePending")]
        public bool InvitePending { get; set; }
        [JsonProperty("loginEnabled")]
        public bool LoginEnabled { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        /// <summary>
        /// Nullable, so a missing or null lastActivity reads as null rather than as a default date.
        /// </summary>
        [JsonProperty("lastActivity", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? LastActivity { get; set; }
    }
}
}
