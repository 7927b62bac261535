/*
 * Subscribes a callback to Windows suspend and resume notifications when constructed and turns
 * them into Suspend and Resume events. Dispose unregisters the subscription and then frees the
 * handle that pins the callback delegate. The registration handle and the pinned delegate are the
 * state shared between the constructor and Dispose.
 */
using System;
using System.Runtime.InteropServices;
using IXRIRIX.Common.Windows.Native;

namespace IXRIRIX.Common.Windows.Misc
{
    using EventArgs = System.EventArgs;
    public class SuspendResume : System.IDisposable
    {
        private const int PbtPowerSettingChange = 0x8013;

        private IntPtr _handle;
        GCHandle _chandle;

        public event EventHandler Suspend;
        public event EventHandler Resume;

        public SuspendResume()
        {
            Powrprof.DeviceNotifyCallbackRoutine routine = new Powrprof.DeviceNotifyCallbackRoutine(DeviceNotifyCallback);

            // The native side holds only a function pointer, so this handle keeps the delegate
            // from being collected while it is registered; Dispose frees it.
            _chandle = GCHandle.Alloc(routine);

            IntPtr fnPtr = Marshal.GetFunctionPointerForDelegate(routine);

            Powrprof.DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS parameters = new Powrprof.DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS
            {
                Callback = fnPtr,
                Context = IntPtr.Zero
            };

            IntPtr parametersPtr = Marshal.AllocHGlobal(Marshal.SizeOf(parameters));
            Marshal.StructureToPtr(parameters, parametersPtr, false);

            var handle = new IntPtr();

            uint result = Powrprof.PowerRegisterSuspendResumeNotification(Powrprof.DEVICE_NOTIFY_CALLBACK, ref parameters, ref handle);

            // A nonzero result means registration failed, so the constructor throws and no
            // instance is returned.
            if (result != 0)
            {
                throw new System.InvalidOperationException("Error registering for power notifications: " + Marshal.GetLastWin32Error().ToString());
            }

            this._handle = handle;
            Marshal.FreeHGlobal(parametersPtr);
        }

        /// <summary>
        /// Only an automatic resume and a suspend raise events; every other notification type is
        /// accepted and ignored. The callback returns ERROR_SUCCESS in every case.
        /// </summary>
        private int DeviceNotifyCallback(IntPtr context, int type, IntPtr setting)
        {
            switch (type)
            {
                case Powrprof.PBT_APMRESUMEAUTOMATIC:
                    Resume?.Invoke(this, EventArgs.Empty);
                    break;
                case Powrprof.PBT_APMSUSPEND:
                    Suspend?.Invoke(this, EventArgs.Empty);
                    break;
                case Powrprof.PBT_APMRESUMESUSPEND:
                    /*User active system request*/
                    break;
                case Powrprof.PBT_APMPOWERSTATUSCHANGE:
                    /*Power-Management event occurred*/
                    break;
                case PbtPowerSettingChange:
                    break;
            }

            return Powrprof.ERROR_SUCCESS;
        }

        public void Dispose()
        {
            // The finally block frees the delegate handle even if unregistering throws.
            try
            {
                Powrprof.PowerUnregisterSuspendResumeNotification(this._handle);
            }
            finally
            {
                _chandle.Free();
            }
        }
    }
}
