/*
 * Arguments of the host's Event: the event model to deliver and an optional recipient id.
 */
using System;
using IXRIRIX.AddinHost.Models;

namespace IXRIRIX.AddinHost {
	public class AddinHostEventEventArgs : EventArgs {
		public EventModel Event { get; }

		public string RecipientId { get; }

		public AddinHostEventEventArgs(EventModel apiEvent, string recipientId = null) {
			RecipientId = recipientId;
			Event = apiEvent;
		}
	}
}
