/*
 * Keeps a call hub's hook state and the peer's Info bundle in step, in both directions. A
 * hook-state change on the hub is written into Info together with the hub's other party and
 * direction. An Info update that carries HookState is pushed back onto the hub. Invalidating or
 * detaching the peer writes Invalid or Idle through the same bundle.
 */
using System;
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Misc;

namespace Device.Xsi
{
  public sealed class XsiMonitoredPeer : MonitoredPeer
  {
    public XsiMonitoredPeer(ITelephonyFeature parent, Peer peer)
      : base(peer)
    {
      CallHub = new CallHub(parent);
      CallHub.HookStateChanged += CallHubOnHookStateChanged;
      Info.Updated += InfoOnUpdated;
    }

    private void CallHubOnHookStateChanged(object sender, HookStateChangedEventArgs e)
    {
      Info.UpdateFrom(
        new System.Collections.Generic.Dictionary<string, object>
          { { "HookState", e.NewState }, { "OtherParty", CallHub.OtherParty }, { "DirectionState", CallHub.DirectionState } });
    }

    public CallHub CallHub { get; }

    private void InfoOnUpdated(object sender, UpdatedEventArgs e)
    {
      var bundle = (Bundle)sender;

      if (e.UpdateResult.Contains("HookState"))
      {
        // A HookState entry that cannot be read as a HookState sets the hub to Unknown.
        CallHub.HookState = bundle.GetAs("HookState", out HookState result)
          ? result
          : HookState.Unknown;
      }
    }

    public override void MakeInvalid(string message = null)
    {
      base.MakeInvalid(message);
      Info.UpdateFrom(new System.Collections.Generic.Dictionary<string, object> { { "HookState", HookState.Invalid } });
    }

    public override void Detach()
    {
      base.Detach();
      // An invalidated peer keeps its Invalid hook state instead of being reset to Idle.
      if (IsInvalid)
      {
        return;
      }

      Info.UpdateFrom(new System.Collections.Generic.Dictionary<string, object> { { "HookState", HookState.Idle } });
    }
  }
}
