using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace UCClientUI
{
    /// <summary>
    /// The user32 calls the forms make. On Windows they go to user32; elsewhere (Mono) the same
    /// effect is made with managed code: topmost/move/size for SetWindowPos, and the caption drag
    /// that WM_NCLBUTTONDOWN/HTCAPTION starts.
    /// </summary>
    public static class Win32
    {
        private const int HWND_TOPMOST = -1;
        private const int HWND_NOTOPMOST = -2;
        private const int SWP_NOSIZE = 1;
        private const int SWP_NOMOVE = 2;
        private const int WM_NCLBUTTONDOWN = 161;
        private const int HTCAPTION = 2;

        /// <summary>
        /// Mono on Linux or macOS reports Unix here, so these calls take the managed path.
        /// </summary>
        private static bool OnWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool NativeSetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int wFlags);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool NativeReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        public static int SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int wFlags)
        {
            if (OnWindows)
                return NativeSetWindowPos((IntPtr)hWnd, (IntPtr)hWndInsertAfter, X, Y, cx, cy, wFlags) ? 1 : 0;
            // Off Windows, only a handle that belongs to a Form can be handled; anything else
            // reports failure (0).
            if (!(Control.FromHandle((IntPtr)hWnd) is Form form))
                return 0;
            // Any other insert-after value leaves TopMost as it is. The managed path changes no
            // other z-order.
            if (hWndInsertAfter == HWND_TOPMOST || hWndInsertAfter == HWND_NOTOPMOST)
                form.TopMost = hWndInsertAfter == HWND_TOPMOST;
            if ((wFlags & SWP_NOMOVE) == 0)
                form.Location = new Point(X, Y);
            if ((wFlags & SWP_NOSIZE) == 0)
                form.Size = new Size(cx, cy);
            return 1;
        }

        public static int ReleaseCapture()
        {
            if (OnWindows)
                return NativeReleaseCapture() ? 1 : 0;
            // Capture is dropped on every control of every open form, because the native call
            // releases it from whichever window holds it.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                Release(form);
            return 1;
        }

        public static int SendMessage(int hWnd, int wMsg, int wParam, int lParam)
        {
            if (OnWindows)
                return (int)NativeSendMessage((IntPtr)hWnd, wMsg, (IntPtr)wParam, (IntPtr)lParam);
            // Only the caption drag is emulated. Every other message does nothing and returns 0.
            if (wMsg == WM_NCLBUTTONDOWN && wParam == HTCAPTION && Control.FromHandle((IntPtr)hWnd) is Form form)
                DragWhileButtonDown(form);
            return 0;
        }

        private static void Release(Control c)
        {
            c.Capture = false;
            foreach (Control child in c.Controls)
                Release(child);
        }

        /// <summary>Moves the form with the mouse until the left button is let go.</summary>
        private static void DragWhileButtonDown(Form form)
        {
            // This keeps the grab point under the cursor. For example, a cursor at 500,300 on a
            // form at 450,280 gives 50,20.
            var offset = new Size(Cursor.Position.X - form.Left, Cursor.Position.Y - form.Top);
            // No mouse messages arrive for the drag, so the button is polled every 15 ms. The
            // timer disposes itself on release or when the form is gone.
            var timer = new Timer { Interval = 15 };
            timer.Tick += (s, e) =>
            {
                if ((Control.MouseButtons & MouseButtons.Left) == 0 || form.IsDisposed)
                {
                    timer.Dispose();
                    return;
                }
                form.Location = Cursor.Position - offset;
            };
            timer.Start();
        }
    }
}
