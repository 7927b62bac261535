using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IXRIRIX.Common.Windows.Native
{
    public enum WindowsMessage : uint
    {
        WM_KEYDOWN = 0x0100,
        WM_KEYUP = 0x0101,
        WM_CHAR = 0x0102,
    }

    public static class User32
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageNative(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            // On Windows the real SendMessage is used.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return SendMessageNative(hWnd, msg, wParam, lParam);
            }

            // No user32 off Windows: hand the message to the WinForms control owning the handle.
            var control = Control.FromHandle(hWnd);
            // A handle that belongs to no WinForms control yields zero.
            if (control == null) return IntPtr.Zero;
            var args = new object[] { Message.Create(hWnd, (int)msg, wParam, lParam) };
            // WndProc takes the message by ref, so after the call args[0] holds the message with
            // the Result the control set.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
            return ((Message)args[0]).Result;
        }
    }
}
