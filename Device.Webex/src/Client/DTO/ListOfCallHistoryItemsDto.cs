/*
 * Maps call history entries, each giving a party name, a number, a privacy flag and the call time.
 */
using System;
using Newtonsoft.Json;

namespace Device.Webex.Client.DTO {
public class ListOfCallHistoryItemsDto : GenericItemsDto<ListOfCallHistoryItemsDto.ItemDto> {
    public class ItemDto {
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("number")]
        public string Number { get; set; }
        [JsonProperty("privacyEnabled")]
        public bool PrivacyEnabled { get; set; }
        /// <summary>
        /// Time is a non-nullable DateTimeOffset, so an entry without a time field keeps
        /// default(DateTimeOffset).
        /// </summary>
        [JsonProperty("time")]
        public DateTimeOffset Time { get; set; }
    }
}
}
