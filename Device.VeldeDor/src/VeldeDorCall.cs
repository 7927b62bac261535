/*
 * Represents a call that carries a state object with a tag, transport id, original session id and
 * click-to-dial flag. The constructor and each Update read this object from the update data.
 * Original ids go into Ids, and non-null tags go into CallTags in lower case, so both sets only
 * grow. Actions removes the callback actions from the base set, and removes screen-share handling
 * outside the screen-share state.
 */
using System;
using System.Collections.Generic;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;

namespace Device.VeldeDor
{
    public class VeldeDorCall : Call
    {
        public class StateObject
        {
            public string Tag { get; set; }

            public string TransportId { get; set; }

            /// <summary>
            /// Update never copies this into CurrentState, so CurrentState keeps the first original
            /// id while Ids gathers later ones.
            /// </summary>
            public string OriginalId { get; internal set; }

            /// <summary>
            /// Flag that indicates whether this call was triggered via click-to-dial.
            /// </summary>
            public bool ClickToDial { get; set; }
        }

        /// <summary>
        /// All session ids related to this call.
        /// </summary>
        public HashSet<string> Ids { get; } = new HashSet<string>();

        public HashSet<string> CallTags { get; } = new HashSet<string>();

        protected internal VeldeDorCall(ITelephonyFeature parent, CallUpdateInfo info) : base(parent, info)
        {
            CurrentState = info.Data.Cast<StateObject>();
            Ids.Add(CurrentState.OriginalId);
            if (CurrentState.Tag != null)
            {
                CallTags.Add(CurrentState.Tag.ToLower());
            }
        }

        public StateObject CurrentState { get; private set; }

        public override IXRIRIX.Common.CallAction Actions
        {
            get
            {
                var actions = base.Actions;

                // Flags are cleared bitwise, so removing an action the base did not grant has no
                // effect.
                actions &= ~IXRIRIX.Common.CallAction.CallUs;
                actions &= ~IXRIRIX.Common.CallAction.RequestCallBackFwdMobil;
                actions &= ~IXRIRIX.Common.CallAction.RequestCallBackFwdOffice;

                if (CallState != IXRIRIX.Common.CallState.ScreenShare)
                    actions &= ~IXRIRIX.Common.CallAction.HandleScreenShare;

                return actions;
            }
        }

        public override IXRIRIX.Common.Misc.UpdateResult Update(CallUpdateInfo info)
        {
            var ret = base.Update(info);
            var tags = info.Data.Cast<StateObject>();

            // An update without a state object still applies the base update but leaves ids, tags
            // and CurrentState unchanged.
            if (tags == null)
                return ret;

            Ids.Add(tags.OriginalId);

            if (tags.Tag != null)
            {
                CallTags.Add(tags.Tag.ToLower());
            }

            // Later states are copied into CurrentState field by field instead of replacing it.
            // For example, a change from tag "Queue" to no tag sets CurrentState.Tag to null,
            // while CallTags still holds "queue".
            if (CurrentState == null)
            {
                CurrentState = tags;
                return ret;
            }

            if (CurrentState.Tag != tags.Tag)
            {
                CurrentState.Tag = tags.Tag;
            }

            if (CurrentState.TransportId != tags.TransportId)
            {
                CurrentState.TransportId = tags.TransportId;
            }

            if (CurrentState.ClickToDial != tags.ClickToDial)
            {
                CurrentState.ClickToDial = tags.ClickToDial;
            }

            return ret;
        }
    }
}
