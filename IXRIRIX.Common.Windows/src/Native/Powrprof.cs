using System;
using System.Runtime.InteropServices;

namespace IXRIRIX.Common.Windows.Native
{
    public static class Powrprof
    {
        /// <summary>
        /// Flag value telling the call that the recipient is a DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS
        /// holding a callback.
        /// </summary>
        public const uint DEVICE_NOTIFY_CALLBACK = 2;
        public const int PBT_APMPOWERSTATUSCHANGE = 0x000A;
        public const int PBT_APMRESUMEAUTOMATIC = 0x0012;
        public const int PBT_APMRESUMESUSPEND = 0x0007;
        public const int PBT_APMSUSPEND = 0x0004;
        /// <summary>
        /// The register and unregister calls return this on success.
        /// </summary>
        public const int ERROR_SUCCESS = 0;

        /// <summary>
        /// Callback takes a function pointer made from this delegate, and the delegate must stay
        /// referenced until the registration is removed.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int DeviceNotifyCallbackRoutine(IntPtr context, int type, IntPtr setting);

        [StructLayout(LayoutKind.Sequential)]
        public struct DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS
        {
            public IntPtr Callback;
            public IntPtr Context;
        }

        [DllImport("powrprof.dll", SetLastError = true)]
        public static extern uint PowerRegisterSuspendResumeNotification(uint flags,
            ref DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS recipient, ref IntPtr registrationHandle);

        [DllImport("powrprof.dll", SetLastError = true)]
        public static extern uint PowerUnregisterSuspendResumeNotification(IntPtr registrationHandle);
    }
}
