/*
 * Wraps the given CustomCallActionModel directly as the payload of a CustomCallAction event.
 */
namespace IXRIRIX.AddinHost.Models
{
    using UC.Domain.Models;

    public class CustomCallActionEventModel : EventModel<CustomCallActionModel>
    {
        public CustomCallActionEventModel(CustomCallActionModel payload) : base(EventType.CustomCallAction)
        {
            Payload = payload;
        }
    }
}
