/*
 * Raised when a CRM lookup for a call finishes; packs the call, the lookup result and the number
 * into one payload.
 */
using UC.Domain.Models;

namespace IXRIRIX.AddinHost.Models {
	public class CrmLookupEventModel : EventModel<CrmLookupEventModel.EventPayload> {
		public class EventPayload {
			public MergedCallModel Call { get; set; }
			public CrmContactInfoModel Result { get; set; }
			public PhoneNumberModel Number { get; set; }
		}

		public CrmLookupEventModel(MergedCallModel call, CrmContactInfoModel result, PhoneNumberModel number) : base(EventType.CrmLookup) {
			Payload = new EventPayload {
				Call = call,
				Result = result,
				Number = number
			};
		}
	}
}
