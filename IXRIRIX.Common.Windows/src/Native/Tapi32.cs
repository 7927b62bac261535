using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace IXRIRIX.Common.Windows.Native
{
    /// <summary>
    /// TAPI (tapi32.dll) calls for registering as the assisted-telephony request recipient and taking its
    /// make-call requests. Off Windows there is no TAPI: a stand-in keeps the recipients in memory and takes
    /// the make-call requests from a queue file (one destination address per line) that plays the TAPI
    /// server's request queue.
    /// </summary>
    public static class Tapi32
    {
        public delegate void LineCallback(short hDevice, short dwMessage, short dwInstance, short dwParam1, short dwParam2,
            short dwParam3);

        private const int LineErrNoRequest = unchecked((int)0x80000045);
        private const int LineErrInvalAppHandle = unchecked((int)0x80000014);

        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        private static readonly HashSet<uint> Apps = new HashSet<uint>();
        private static readonly HashSet<uint> Recipients = new HashSet<uint>();
        private static uint _nextApp;

        /// <summary>The stand-in's make-call request queue (off Windows).</summary>
        public static readonly string RequestQueueFile = Path.Combine(Path.GetTempPath(), "Tapi32.RequestMakeCall.txt");

        [DllImport("tapi32.dll", EntryPoint = "lineInitialize", CharSet = CharSet.Ansi)]
        private static extern int NativeLineInitialize(out uint hLineApp, int hInstance, LineCallback callback, string appName,
            out uint numDevs);

        [DllImport("tapi32.dll", EntryPoint = "lineRegisterRequestRecipient")]
        private static extern int NativeLineRegisterRequestRecipient(uint hLineApp, int registrationInstance, int requestMode,
            int enable);

        [DllImport("tapi32.dll", EntryPoint = "lineGetRequest", CharSet = CharSet.Ansi)]
        private static extern int NativeLineGetRequest(uint hLineApp, uint requestMode, StringBuilder requestBuffer);

        [DllImport("tapi32.dll", EntryPoint = "lineShutdown")]
        private static extern int NativeLineShutdown(uint hLineApp);

        public static int lineInitialize(out uint hLineApp, int hInstance, LineCallback callback, string appName, out uint numDevs)
        {
            if (IsWindows) return NativeLineInitialize(out hLineApp, hInstance, callback, appName, out numDevs);
            lock (Apps)
            {
                // Handles start at 1, so 0 is never handed out.
                hLineApp = ++_nextApp;
                Apps.Add(hLineApp);
            }
            numDevs = 0;
            return 0;
        }

        public static int lineRegisterRequestRecipient(uint hLineApp, int registrationInstance, int requestMode, int enable)
        {
            if (IsWindows) return NativeLineRegisterRequestRecipient(hLineApp, registrationInstance, requestMode, enable);
            lock (Apps)
            {
                // The handle is unknown or already shut down.
                if (!Apps.Contains(hLineApp)) return LineErrInvalAppHandle;
                if (enable != 0) Recipients.Add(hLineApp);
                else Recipients.Remove(hLineApp);
            }
            return 0;
        }

        public static int lineGetRequest(uint hLineApp, uint requestMode, StringBuilder requestBuffer)
        {
            if (IsWindows) return NativeLineGetRequest(hLineApp, requestMode, requestBuffer);
            lock (Apps)
            {
                if (!Apps.Contains(hLineApp)) return LineErrInvalAppHandle;
                // Nothing is returned to an app that is not a registered recipient, nor when the
                // queue file is absent.
                if (!Recipients.Contains(hLineApp) || !File.Exists(RequestQueueFile)) return LineErrNoRequest;
                // Blank lines are skipped; each other line is one request.
                var requests = File.ReadAllLines(RequestQueueFile).Where(l => l.Length > 0).ToList();
                if (requests.Count == 0) return LineErrNoRequest;
                // The first request is taken by rewriting the file with the rest. Three lines in
                // gives two left.
                File.WriteAllLines(RequestQueueFile, requests.Skip(1));
                // LINEREQMAKECALL starts with szDestAddress.
                requestBuffer.Clear().Append(requests[0]);
                return 0;
            }
        }

        public static int lineShutdown(uint hLineApp)
        {
            if (IsWindows) return NativeLineShutdown(hLineApp);
            lock (Apps)
            {
                // Shutting down also ends the registration as recipient.
                Recipients.Remove(hLineApp);
                return Apps.Remove(hLineApp) ? 0 : LineErrInvalAppHandle;
            }
        }
    }
}
