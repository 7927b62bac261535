/*
 * Event whose payload wraps the complete current list of merged calls.
 */
using UC.Domain.Models;

namespace IXRIRIX.AddinHost.Models {
	public class CallsChangedEventModel : EventModel<CallsChangedEventModel.CallsChangedModel> {
		public class CallsChangedModel {
			public MergedCallModel[] Calls { get; set; }
		}

		public CallsChangedEventModel() : base(EventType.CallsChanged) { }
	}
}
