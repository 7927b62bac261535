/*
 * Initial event for a new client: its payload holds current calls, version and ServerTime, which
 * is the local time when the payload was built.
 */
using System;
using UC.Domain.Models;

namespace IXRIRIX.AddinHost.Models {
	public class InitialEventModel : EventModel<InitialEventModel.PayloadModel> {
		public class PayloadModel {
			public DateTime ServerTime { get; set; } = DateTime.Now;
			public MergedCallModel[] Calls { get; set; }
			public VersionModel Version { get; set; }
		}

		public InitialEventModel() : base(EventType.Initial) { }
	}
}
