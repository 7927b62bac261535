/*
 * Event carrying an API address in ApiAddress rather than in Payload.
 */
namespace IXRIRIX.AddinHost.Models {
	public class RegisterApiAddressEventModel : EventModel {
		public string ApiAddress { get; }

		public RegisterApiAddressEventModel(string apiAddress) : base(EventType.RegisterApiAddress) {
			ApiAddress = apiAddress;
		}
	}
}
