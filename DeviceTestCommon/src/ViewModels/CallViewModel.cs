/*
 * Exposes a Call as display text and action flags, and pairs arbitrary values with a label.
 * CallViewModel copies everything it shows from the call in Reload. Reload runs once at
 * construction and again on each Updated event, so the properties are snapshots taken at those
 * moments rather than live views. All setters are private and go through the ViewModel base's
 * SetField, so only Reload, or SimpleViewModel's constructor, changes them.
 */
using System.Globalization;
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Presentation;

namespace DeviceTestCommon.ViewModels
{
    public class CallViewModel : ViewModel
    {
        /// <summary>
        /// Backing fields for the Can* properties, written only through Reload.
        /// </summary>
        private bool _canSendDigits;
        private bool _canDeflect;
        private bool _canConference;
        private bool _canHold;
        private bool _canUnhold;
        private bool _canHangup;
        private bool _canAnswer;
        private bool _canTransferBlind;
        private bool _canTransferConsult;
        private bool _canTransferCancel;
        private bool _canTransferComplete;

        public CallViewModel(Call call)
        {
            Call = call;

            // Runs before subscribing so the properties are filled even if no update ever arrives.
            Reload();

            // Calls Reload again for every later change the call reports.
            call.Updated += (sender, args) =>
            {
                Reload();
            };
        }

        public void Reload()
        {
            // Holds the call's SyncRoot for the whole copy, so every property comes from one state
            // of the call rather than a mix of values from before and after a concurrent update.
            lock (Call.SyncRoot)
            {
                // Arrow for DisplayText: "<-" for inbound, "->" for outbound, and "?" for any
                // other direction.
                var mark = "?";

                if (Call.Direction == CallDirection.Inbound)
                {
                    mark = "<-";
                }
                else if (Call.Direction == CallDirection.Outbound)
                {
                    mark = "->";
                }

                // Invariant culture keeps the text the same whatever the machine's regional
                // settings.
                Start = Call.StartTimeUtc.ToString(CultureInfo.InvariantCulture);
                State = Call.CallState.ToString();
                Id = Call.HostId;
                // A missing contact, or a null DisplayTel or DisplayName, shows as "Unknown".
                CallerTel = Call.CallerContact?.DisplayTel ?? "Unknown";
                CalledTel = Call.CalledContact?.DisplayTel ?? "Unknown";
                CallerName = Call.CallerContact?.DisplayName ?? "Unknown";
                CalledName = Call.CalledContact?.DisplayName ?? "Unknown";
                Dir = Call.Direction.ToString();
                // Built from the values just set; an outbound call from 201 with no called contact
                // gives "<state>: 201 -> Unknown".
                DisplayText = State + ": " + CallerTel + " " + mark + " " + CalledTel; 


                // Each flag mirrors one CallAction bit of the call's current Actions. The mapping
                // is not one name to the same name: Drop maps to hangup, Retrieve to unhold, and
                // Transfer to blind transfer.
                CanAnswer = Call.Actions.HasFlag(CallAction.Answer);
                CanHangup = Call.Actions.HasFlag(CallAction.Drop);
                CanHold = Call.Actions.HasFlag(CallAction.Hold);
                CanUnhold = Call.Actions.HasFlag(CallAction.Retrieve);
                CanTransferCancel = Call.Actions.HasFlag(CallAction.TransferCancel);
                CanTransferComplete = Call.Actions.HasFlag(CallAction.TransferComplete);
                CanTransferConsult = Call.Actions.HasFlag(CallAction.TransferConsult);
                CanTransferBlind = Call.Actions.HasFlag(CallAction.Transfer);
                CanConference = Call.Actions.HasFlag(CallAction.Conference);
                CanDeflect = Call.Actions.HasFlag(CallAction.Deflect);
                CanSendDigits = Call.Actions.HasFlag(CallAction.SendDigits);
            }
        }

        /// <summary>
        /// Read-only outside the class, like every Can* property; Reload is the only writer.
        /// </summary>
        public bool CanSendDigits
        {
            get { return _canSendDigits; }
            private set { SetField(ref _canSendDigits, value); }

        }


        public bool CanDeflect
        {
            get { return _canDeflect; }
            private set { SetField(ref _canDeflect, value); }
        }

        public bool CanConference
        {
            get { return _canConference; }
            private set { SetField(ref _canConference, value); }

        }

        public bool CanHold
        {
            get { return _canHold; }
            private set { SetField(ref _canHold, value); }

        }

        public bool CanUnhold
        {
            get { return _canUnhold; }
            private set { SetField(ref _canUnhold, value); }

        }

        public bool CanHangup
        {
            get { return _canHangup; }
            private set { SetField(ref _canHangup, value); }
        }

        public bool CanAnswer
        {
            get { return _canAnswer; }
            private set { SetField(ref _canAnswer, value); }
        }


        public bool CanTransferBlind
        {
            get { return _canTransferBlind; }
            private set { SetField(ref _canTransferBlind, value); }
        }

        public bool CanTransferConsult
        {
            get { return _canTransferConsult; }
            private set { SetField(ref _canTransferConsult, value); }
        }

        public bool CanTransferCancel
        {
            get { return _canTransferCancel; }
            private set { SetField(ref _canTransferCancel, value); }
        }

        public bool CanTransferComplete
        {
            get { return _canTransferComplete; }
            private set { SetField(ref _canTransferComplete, value); }
        }


        private string _start;

        /// <summary>
        /// Start time of the call as invariant-culture text, set by Reload.
        /// </summary>
        public string Start
        {
            get { return _start; }
            private set { SetField(ref _start, value); }
        }

        private string _state;

        public string State
        {
            get { return _state; }
            private set { SetField(ref _state, value); }
        }

        private string _id;

        /// <summary>
        /// The call's HostId, not an identity of the view model.
        /// </summary>
        public string Id
        {
            get { return _id; }
            private set { SetField(ref _id, value); }
        }


        private string _callerName;

        public string CallerName
        {
            get { return _callerName; }
            private set { SetField(ref _callerName, value); }
        }

        private string _calledName;

        public string CalledName
        {
            get { return _calledName; }
            private set { SetField(ref _calledName, value); }
        }

        private string _callerTel;

        public string CallerTel
        {
            get { return _callerTel; }
            private set { SetField(ref _callerTel, value); }
        }

        private string _calledTel;

        public string CalledTel
        {
            get { return _calledTel; }
            private set { SetField(ref _calledTel, value); }
        }


        private string _dir;

        public string Dir
        {
            get { return _dir; }
            private set { SetField(ref _dir, value); }
        }

        private string _type;

        public string Type
        {
            get { return _type; }
            private set { SetField(ref _type, value); }
        }

        /// <summary>
        /// The wrapped call, set in the constructor; it is also the object whose SyncRoot Reload
        /// locks.
        /// </summary>
        public Call Call { get; private set; }

        private string _displayText;

        /// <summary>
        /// One-line summary combining state, both numbers and the direction arrow.
        /// </summary>
        public string DisplayText
        {
            get { return _displayText; }
            private set { SetField(ref _displayText, value); }
        }


    }

    /// <summary>
    /// Pairs a display label with an arbitrary value; both are set once in the constructor and
    /// cannot be changed from outside.
    /// </summary>
    public class SimpleViewModel : ViewModel
    {
        private object _value;
        private string _displayText;

        public SimpleViewModel(string displayText, object value)
        {
            DisplayText = displayText;
            Value = value;
        }
        public object Value
        {
            get { return _value; }
            private set { SetField(ref _value, value); }
        }

        public string DisplayText
        {
            get { return _displayText; }
            private set { SetField(ref _displayText, value); }
        }
    }
}
