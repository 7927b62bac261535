/*
 * Owner contact change event; the caller chooses internal or external through eventType.
 */
using UC.Domain.Models;

namespace IXRIRIX.AddinHost.Models {
	public class OwnerContactChangedEventModel : EventModel<ContactModel> {
		public OwnerContactChangedEventModel(EventType eventType, ContactModel c) : base(eventType) {
			Payload = c;
		}
	}
}
