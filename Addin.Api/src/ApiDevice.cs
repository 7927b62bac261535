/*
 * Acts as a virtual API-type device with no connection of its own: loading, unloading and
 * keep-alive complete at once without doing any work, and telephony is the only feature it
 * exposes. Calls are not placed or controlled through it. Outside code instead pushes call state
 * in through UpdateCall and RemoveCall, which write straight into the telephony feature's call
 * hub. Every call-control method on the feature throws NotSupportedException, so the device only
 * mirrors calls reported to it.
 */
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using System;
using System.Threading.Tasks;

namespace Addin.Api
{
    public class ApiDevice : DeviceBase{
        /// <summary>
        /// Created once in the constructor and returned for every Telephony request, so GetFeature
        /// callers and the update methods share the same call hub.
        /// </summary>
        readonly ApiTelephonyFeature _telephonyFeature;
        public ApiDevice() : base(DeviceType.API) {
            _telephonyFeature = new ApiTelephonyFeature(this);
        }
        public override IFeature GetFeature(FeatureType type)
        {
            if (type == FeatureType.Telephony)
            {
                return _telephonyFeature;
            }

            // Any feature other than telephony is reported as absent with null rather than an
            // exception.
            return null;
        }

        protected override Task KeepAliveProc(KeepAliveState arg)
        {
            return Task.CompletedTask;
        }

        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            // No configuration is read, and the load result is always null.
            return Task.FromResult<object>(null);
        }

        protected override Task InnerUnload(bool reset)
        {
            return Task.CompletedTask;
        }

        public void RemoveCall(string id) {
            _telephonyFeature.CallHub.RemoveCallByHostId(id, true);
        }

        public override bool IsVirtual => true;


        /// <summary>
        /// Exists only to own a call hub; control requests fail rather than being silently ignored.
        /// </summary>
        class ApiTelephonyFeature : TelephonyFeature<ApiDevice> {
            public ApiTelephonyFeature(ApiDevice device) : base(device) { }

            protected override Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null) {
                throw new NotSupportedException();
            }

            public override Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint){
                throw new NotSupportedException();
            }

            public override Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint){
                throw new NotSupportedException();
            }

            protected override Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint){
                throw new NotSupportedException();
            }

            public override Task Hangup(Call call){
                throw new NotSupportedException();
            }

            public override Task Hold(Call call){
                throw new NotSupportedException();
            }

            protected override Task InnerUnhold(Call call){
                throw new NotSupportedException();
            }

            public override Task Deflect(Call call, PreparedNumber destination){
                throw new NotSupportedException();
            }

            public override Task TransferComplete(Call heldcall, Call call){
                throw new NotSupportedException();
            }

            public override Task Conference(Call heldcall, Call call){
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Both parties are rebuilt from number and name on each update, with null passed as the
        /// third contact field.
        /// </summary>
        public void UpdateCall(string callId, CallState state,
            string callerTel, string callerName, string calledTel, string calledName) {
            _telephonyFeature.CallHub.UpdateCall(
                new CallUpdateInfo(callId, state)
                {
                    Caller = CreateContact(new ContactInfo(callerTel, callerName, null)),
                    Called = CreateContact(new ContactInfo(calledTel, calledName, null))
                }, true);
        }
    }
}
