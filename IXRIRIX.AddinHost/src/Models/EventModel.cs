/*
 * EventModel holds an event type and an untyped payload; EventModel<T> casts that same payload to
 * and from a typed property.
 */
namespace IXRIRIX.AddinHost.Models {
	public abstract class EventModel<T> : EventModel {
		protected EventModel(EventType eventType) : base(eventType) { }

		public new T Payload {
			get => (T)base.Payload;
			set => base.Payload = value;
		}
	}

	public class EventModel {
		public EventModel(EventType eventType) {
			EventType = eventType;
		}

		public object Payload { get; set; }

		public EventType EventType { get; }
	}
}
