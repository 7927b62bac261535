using IXRIRIX.Common;
using IXRIRIX.Presentation.ViewModels;

namespace IXRIRIX.Presentation.EventArgs
{
    /// <summary>
    /// Do <see cref="Action"/> on a call (with <see cref="Tel"/> for transfers and digits).
    /// </summary>
    public class CallActionEventArgs : AsyncEventArgs
    {
        public CallActionEventArgs(CallAction action, MergedCallViewModel call)
        {
            Action = action;
            Call = call;
        }

        public CallAction Action { get; }

        public MergedCallViewModel Call { get; }

        /// <summary>
        /// The only settable member: the number is filled in after the args are made, for the
        /// actions that need one.
        /// </summary>
        public string Tel { get; set; }
    }

    /// <summary>
    /// Like the other AsyncEventArgs types, this carries the callbacks through which the handler
    /// reports when the action starts and how it ended.
    /// </summary>
    public class CallCenterActionViewModelAsyncEventArgs : AsyncEventArgs
    {
        public CallCenterActionViewModelAsyncEventArgs(CallCenterAction action)
        {
            Action = action;
        }

        public CallCenterAction Action { get; }
    }

    public class ChangeAgentStateViewModelAsyncEventArgs : AsyncEventArgs
    {
        public ChangeAgentStateViewModelAsyncEventArgs(AgentStateViewModel agentState)
        {
            AgentState = agentState;
        }

        public AgentStateViewModel AgentState { get; }
    }

    public class OutgoingNumberViewModelAsyncEventArgs : AsyncEventArgs
    {
        public OutgoingNumberViewModelAsyncEventArgs(OutgoingNumberViewModel number)
        {
            Number = number;
        }

        public OutgoingNumberViewModel Number { get; }
    }

    public class SetOutcomeViewModelAsyncEventArgs : AsyncEventArgs
    {
        public SetOutcomeViewModelAsyncEventArgs(MergedCallViewModel call, OutcomeViewModel outcome)
        {
            Call = call;
            Outcome = outcome;
        }

        public MergedCallViewModel Call { get; }

        public OutcomeViewModel Outcome { get; }
    }

    /// <summary>
    /// Plain System.EventArgs, written out in full because inside this namespace a bare EventArgs
    /// names the namespace. Unlike the AsyncEventArgs types above, it gives the handler no way to
    /// report back.
    /// </summary>
    public class CrmAddinActionViewModelEventArgs : System.EventArgs
    {
        public CrmAddinActionViewModelEventArgs(CrmAddinActionViewModel action)
        {
            Action = action;
        }

        public CrmAddinActionViewModel Action { get; }
    }

    /// <summary>
    /// Show another contact (picked in the preview).
    /// </summary>
    public class ChangeContactEventArgs : System.EventArgs
    {
        public ChangeContactEventArgs(Domain.Models.ContactModel contact)
        {
            Contact = contact;
        }

        public Domain.Models.ContactModel Contact { get; }
    }

    /// <summary>
    /// The user picked an availability (presence) state.
    /// </summary>
    public class AvailabilityEventArgs : System.EventArgs
    {
        public AvailabilityEventArgs(Availability availability)
        {
            Availability = availability;
        }

        public Availability Availability { get; }
    }
}
