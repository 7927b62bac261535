/*
 * Event reporting the new hook state; it leaves the base Payload unused.
 */
using IXRIRIX.Common;

namespace IXRIRIX.AddinHost.Models {
	public class HookStateChangedEventModel : EventModel {
		public HookState HookState { get; }

		public HookStateChangedEventModel(HookState hookState) : base(EventType.HookStateChanged) => HookState = hookState;
	}
}
