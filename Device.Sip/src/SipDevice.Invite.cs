using Device.Sip.Client;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Device;

namespace Device.Sip;

public partial class SipDevice
{
    /// <summary>
    /// The far end re-INVITEd an established call (it held or took back the call, or its PBX put another party
    /// through). The call state stays; the other party is taken from the asserted identity when that is preferred and
    /// present, since a transfer on the far side shows up there.
    /// </summary>
    private void OnInviteUpdated(object o, Client.EventArgs.InviteEventArgs e)
    {
        var sid = e.SessionId.ToString();
        var call = _telephonyFeature.CallHub.GetCallById(sid);
        var identity = e.SipMessage.AssertedIdentityContact;

        if (call is null || identity is null || !PreferAssertedIdentityBoolean.Value)
            return;

        var other = CreateContact(new ContactInfo(GetTel(identity.Address, StartupInfo.RemoveTelSuffix), PassNames.Value ? identity.Name : null));
        var isOutbound = call.IsCallerOwner || call.Direction == CallDirection.Outbound;

        _telephonyFeature.CallHub.UpdateCall(new CallUpdateInfo(sid)
        {
            Caller = isOutbound ? null : other,
            Called = isOutbound ? other : null,
        }, true);
    }
}
