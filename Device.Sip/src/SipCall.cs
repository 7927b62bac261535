using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;

namespace Device.Sip;

/// <summary>
/// A softphone call. Deflect (302) is offered only when branding turns it on (SipUseDeflectBoolean), and conference
/// never, since the softphone cannot mix calls.
/// </summary>
public class SipCall : Call
{
    private readonly bool _useDeflect;

    public SipCall(ITelephonyFeature feature, CallUpdateInfo info, bool useDeflect) : base(feature, info)
    {
        _useDeflect = useDeflect;
    }

    public override CallAction Actions
    {
        get
        {
            var actions = base.Actions & ~CallAction.Conference;

            return _useDeflect ? actions : actions & ~CallAction.Deflect;
        }
    }
}
