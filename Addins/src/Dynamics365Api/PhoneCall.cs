/*
 * Declares the JSON shapes of a phone-call record and its activity parties for Json.NET, mapping
 * each property to a lowercase attribute name. References to related records travel in the
 * "@odata.bind" properties. Each of those is left out of the written JSON while it holds null, so
 * a caller sets only the references it needs. The parties go along as a nested list under
 * phonecall_activity_parties.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Addins.Dynamics365Api
{
   [JsonObject]
   public class PhoneCall
   {
      [JsonProperty(PropertyName = "actualstart")]
      public DateTimeOffset ActualStart { get; set; }

      [JsonProperty(PropertyName = "actualend")]
      public DateTimeOffset ActualEnd { get; set; }

      [JsonProperty(PropertyName = "actualdurationminutes")]
      public int ActualDurationMinutes { get; set; }

      /// <summary>
      /// IgnoreAndPopulate skips the key when writing a null string and fills in null when reading
      /// JSON that lacks it. The four regarding properties work the same way, one per target record
      /// type.
      /// </summary>
      [JsonProperty(PropertyName = "regardingobjectid_contact@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string RegardingContact { get; set; }

      [JsonProperty(PropertyName = "regardingobjectid_account@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string RegardingAccount { get; set; }

      [JsonProperty(PropertyName = "regardingobjectid_lead@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string RegardingLead { get; set; }

      [JsonProperty(PropertyName = "regardingobjectid_systemuser@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string RegardingUser { get; set; }

      /// <summary>
      /// Nullable, so "no direction set" is a third state besides true and false; unlike the bind
      /// properties, it has no DefaultValueHandling of its own.
      /// </summary>
      [JsonProperty(PropertyName = "directioncode")]
      public Boolean? Outgoing { get; set; }

      [JsonProperty(PropertyName = "phonenumber")]
      public string PhoneNumber { get; set; }

      [JsonProperty(PropertyName = "phonecall_activity_parties")]
      public IReadOnlyList<ActivityParty> ActivityParties { get; set; }

      [JsonProperty(PropertyName = "subject")]
      public string Subject { get; set; }

      [JsonProperty(PropertyName = "description")]
      public string Description { get; set; }
   }

   [JsonObject]
   public class ActivityParty
   {
      [JsonProperty(PropertyName = "partyid_contact@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string ContactId { get; set; }

      [JsonProperty(PropertyName = "partyid_account@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string AccountId { get; set; }

      [JsonProperty(PropertyName = "partyid_systemuser@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string UserId { get; set; }

      [JsonProperty(PropertyName = "partyid_lead@odata.bind", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
      public string LeadId { get; set; }

      /// <summary>
      /// Plain int with no DefaultValueHandling on it, so this attribute does not drop a zero mask
      /// the way null party references are dropped.
      /// </summary>
      [JsonProperty(PropertyName = "participationtypemask")]
      public int ParticipationTypeMask { get; set; }
   }
}
