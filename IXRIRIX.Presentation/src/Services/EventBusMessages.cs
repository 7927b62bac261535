using IXRIRIX.Domain.Models;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.Services.EventBusMessages
{
    /// <summary>
    /// A message posted on the event bus; views handle it through IEventBusFragment.
    /// </summary>
    public interface IEventBusMessage
    {
    }

    /// <summary>
    /// A CRM action the UI carries out (show the record, pick one of several ...).
    /// </summary>
    public class CrmActionEventBusMessage : IEventBusMessage
    {
        public CrmActionEventBusMessage(CrmAddinActionModel action)
        {
            Action = action;
        }

        public CrmAddinActionModel Action { get; }

        public override string ToString() => $"CRM action {Action?.ActionId}";
    }

    /// <summary>
    /// Open the view of a role.
    /// </summary>
    public class NavigateEventBusMessage : IEventBusMessage
    {
        public NavigateEventBusMessage(string viewRole)
        {
            ViewRole = viewRole;
        }

        public string ViewRole { get; }

        public override string ToString() => $"Navigate {ViewRole}";
    }

    /// <summary>
    /// Add the caller found by the CRM lookup (or not found) as a CRM contact.
    /// </summary>
    public class CrmAddContactEventBusMessage : IEventBusMessage
    {
        public CrmAddContactEventBusMessage(CrmContactInfoModel info, ICallSourceModel call = null)
        {
            Info = info;
            Call = call;
        }

        public CrmContactInfoModel Info { get; }

        public ICallSourceModel Call { get; }
    }

    /// <summary>
    /// Show a contact: a CRM record, else a directory contact.
    /// </summary>
    public class CrmShowContactEventBusMessage : IEventBusMessage
    {
        public CrmShowContactEventBusMessage(CrmAddressBookRecordModel record, Domain.Models.ContactModel contact = null)
        {
            Record = record;
            Contact = contact;
        }

        public CrmAddressBookRecordModel Record { get; }

        public Domain.Models.ContactModel Contact { get; }
    }

    /// <summary>
    /// The application is quitting (or logging out).
    /// </summary>
    public class QuitEventBusMessage : IEventBusMessage
    {
        public override string ToString() => "Quit";
    }
}
