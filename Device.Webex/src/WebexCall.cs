/*
 * Reports a narrower set of call actions than the base call type.
 */
namespace Device.Webex
{
    internal class WebexCall : IXRIRIX.Common.Device.Call
    {
		protected internal WebexCall(IXRIRIX.Common.Device.Features.ITelephonyFeature parent, IXRIRIX.Common.Device.CallUpdateInfo info)
			: base(parent, info)
		{

		}

		public override IXRIRIX.Common.CallAction Actions
		{
			get
			{
				var result = base.Actions;

				// Remove, conference and transfer are always cleared, whatever the base allows.
				result &= ~IXRIRIX.Common.CallAction.Remove;
				result &= ~IXRIRIX.Common.CallAction.Conference;
				result &= ~IXRIRIX.Common.CallAction.Transfer;

				// Resume survives only while on hold, and only if the base offered it.
				if(CallState != IXRIRIX.Common.CallState.OnHold)
					result &= ~IXRIRIX.Common.CallAction.Resume;

				return result;
			}
		}
	}
}
