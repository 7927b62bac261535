/*
 * Specializes the base call so that a ringing call also offers hold-all, on top of the actions the
 * base already permits.
 */
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;

namespace Device.UcServer
{
    internal class UcServerCall : Call
    {
        internal UcServerCall(ITelephonyFeature feature, CallUpdateInfo info)
            : base(feature, info)
        {
        }

        public override CallAction Actions
        {
            get
            {
                var actions = base.Actions;

                // The OR keeps every base flag, and other states return the base set unchanged.
                if (CallState == CallState.Ringing)
                    actions |= CallAction.AllowHoldAll;

                return actions;
            }
        }
    }
}
