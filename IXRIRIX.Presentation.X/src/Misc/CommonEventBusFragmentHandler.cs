using System;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Services.EventBusMessages;

namespace IXRIRIX.Presentation.X.Misc
{
    /// <summary>
    /// Routes event-bus messages that need no app state; only contact-record actions are handled
    /// here, everything else is reported as unhandled.
    /// </summary>
    public class CommonEventBusFragmentHandler : IEventBusFragment, ICommonActionsFragment
    {
        public void Attached()
        {
        }

        public void Detached()
        {
        }

        public bool HandleEventBusMessage(IEventBusMessage obj)
        {
            Logger.Trace($"{nameof(obj)}: {obj}");
            // Returns false for any message that is not a CRM action, so other fragments can still
            // take it.
            return obj is CrmActionEventBusMessage crmActionMsg && HandleCrmAction(crmActionMsg);
        }

        private bool HandleCrmAction(CrmActionEventBusMessage obj)
        {
            // Multi-record actions are not handled here, so other handlers can still take them.
            if (obj.Action.IsMultiple)
                return false;

            // Handle CRM actions here, but only those that should work without regards to app state (e.g. not connection state related)
            switch (obj.Action.ActionId)
            {
                case "ShowRecordInEditMode":
                case "ShowRecord":
                    // Both show-record actions open the same contact view; the edit-mode variant
                    // gets no separate treatment here.
                    Action?.Raise(this, FragmentActionEventArgs.Navigate("ViewRole.CrmContact", StateObject.New()
                        .Add("#CrmAddinId", obj.Action.Addin.AddinId)
                        .Add("#CrmAddinRecordId", obj.Action.Record.RecordId)
                        .Add("#CrmAddressBookRecordModel", obj.Action.Record)
                    ));
                    return true;
            }

            return false;
        }
        
        public event EventHandler<FragmentActionEventArgs> Action;
    }
}
