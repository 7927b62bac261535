using IXRIRIX.Common.Device;
using IXRIRIX.Common.Misc;

namespace IXRIRIX.Common.EventArgs
{
    public class UpdatedEventArgs : System.EventArgs
    {
        public UpdatedEventArgs(UpdateResult updateResult)
        {
            UpdateResult = updateResult;
        }

        public UpdateResult UpdateResult { get; }
    }

    public class CallEventArgs : System.EventArgs
    {
        public CallEventArgs(Call call)
        {
            Call = call;
        }

        public Call Call { get; }
    }

    public class HookStateChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Both states are carried so that handlers can act on the transition, not only on the
        /// result.
        /// </summary>
        public HookStateChangedEventArgs(HookState oldState, HookState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public HookState OldState { get; }
        public HookState NewState { get; }
    }

    public class DndChangedEventArgs : System.EventArgs
    {
        public DndChangedEventArgs(bool newDnd)
        {
            NewDnd = newDnd;
        }

        public bool NewDnd { get; }
    }

    /// <summary>News about a call centre (queue figures, joined state ...), keyed by its id.</summary>
    public class CallCenterInfoEventArgs : System.EventArgs
    {
        /// <summary>
        /// The info is tied to one call centre through its id. Handlers that follow several centres
        /// tell them apart by CallCenterId.
        /// </summary>
        public CallCenterInfoEventArgs(string callCenterId, Bundle info)
        {
            CallCenterId = callCenterId;
            Info = info;
        }

        public string CallCenterId { get; }
        public Bundle Info { get; }
    }
}
