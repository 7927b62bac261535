/*
 * Event whose typed payload is the new availability pair.
 */
using IXRIRIX.Common.Core;

namespace IXRIRIX.AddinHost.Models {
	public class AvailabilityChangedEventModel : EventModel<AvailabilityPair> {
		public AvailabilityChangedEventModel() : base(EventType.AvailabilityChanged) { }
	}
}
