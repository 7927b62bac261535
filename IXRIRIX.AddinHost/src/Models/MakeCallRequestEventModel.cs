/*
 * Event whose payload is the call request raised by the merged call hub.
 */
using UC.Domain.Models;

namespace IXRIRIX.AddinHost.Models {
	public class MakeCallRequestEventModel : EventModel<MakeCallRequestModel> {
		public MakeCallRequestEventModel(MakeCallRequestModel r) : base(EventType.MakeCallRequest) {
			Payload = r;
		}
	}
}
