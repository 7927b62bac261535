/*
 * Represents a call whose extra state comes from the update data: the constructor reads that data
 * into a state object, and each later update may replace it. The actions offered to callers are a
 * narrowed copy of the base actions.
 */
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;

namespace Device.NetSapiens
{
    public class NetSapiensCall : Call
    {
        public override bool AnswerRequiresPrimary => true;
        public class StateObject
        {
            public string SessionId { get; set; }
            public string UserId { get; set; }
            public string CallId { get; set; }
            public string OtherCallId { get; set; }
            public string HostName { get; set; }
            public string Domain { get; set; }

            public bool DelayRemoveProcessing { get; set; }
        }

        
        /// <summary>
        /// Set at construction from the update data and replaced only by updates whose data casts
        /// to a non-null state, so an update without state keeps the previous one.
        /// </summary>
        public StateObject CurrentState { get; private set; }


        
        protected internal NetSapiensCall(ITelephonyFeature parent, CallUpdateInfo info) :base(parent, info)
        {
            CurrentState = info.Data.Cast<StateObject>();
        }

        public override CallAction Actions
        {
            get
            {
                // Starts from the base actions and clears flags: Hoff while Active, MuteAll while
                // Dialing, and DropAll and DropLocal in every state.
                CallAction actions = base.Actions;

                if (CallState == CallState.Active)
                    actions &= ~CallAction.Hoff;


                if(CallState == CallState.Dialing)
                    actions &= ~CallAction.MuteAll;

                actions &= ~CallAction.DropAll;
                actions &= ~CallAction.DropLocal;

                return actions;
            }
        }

        public override UpdateResult Update(CallUpdateInfo info)
        {
            // The base update runs first, and its result is returned unchanged whether or not the
            // state is replaced.
            var updateResult = base.Update(info);

            var newState = info.Data.Cast<StateObject>();
            if (newState != null)
                CurrentState = newState;

            return updateResult;
        }
    }
}
