/*
 * Event carrying the full call history and the missed-call list; Missed is null if omitted.
 */
using UC.Domain.Models;

namespace IXRIRIX.AddinHost.Models {
	public class CallHistoryChangedEventModel : EventModel {
		public CallHistoryItemModel[] CallHistory { get; }
		public CallHistoryItemModel[] Missed { get; }

		public CallHistoryChangedEventModel(CallHistoryItemModel[] callHistory, CallHistoryItemModel[] missed = null) : base(EventType.CallHistoryChanged) {
			CallHistory = callHistory;
			Missed = missed;
		}
	}
}
