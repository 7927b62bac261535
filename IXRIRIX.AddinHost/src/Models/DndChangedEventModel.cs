/*
 * Event reporting the new do-not-disturb state in IsDnd.
 */
namespace IXRIRIX.AddinHost.Models {
	public class DndChangedEventModel : EventModel {
		public bool IsDnd { get; }
		public DndChangedEventModel(bool isDnd) : base(EventType.DndChanged) => IsDnd = isDnd;
	}
}
