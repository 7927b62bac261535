/*
 * Holds the settings a platform uses to create a native window, with defaults for anything left
 * unset. Also holds the current platform implementation, which WebWindow reads to create windows,
 * pump events and read the mouse position.
 */
using System.Drawing;
using MyWebWindow.Extensions;
using MyWebWindow.Misc;

namespace MyWebWindow.Native
{
    public class NativeWindowConfiguration
    {
        public bool CenterScreen { get; set; } = true;
        public bool ControlBox { get; set; } = true;
        public bool Frameless { get; set; }
        public Point Location { get; set; }
        public bool Minimizable { get; set; } = true;
        public bool Maximizable { get; set; } = true;
        public bool Resizable { get; set; } = true;
        public Size Size { get; set; } = new Size(150, 150).DpiAware();
        public string Title { get; set; } = "Change window title";
        public BufferImage Icon { get; set; }
        public bool ShowInTaskbar { get; set; } = true;
        public Size MinSize { get; set; } = new Size(150, 150).DpiAware();
        public bool CloseOnEscape { get; set; }
    }

    public static class Platform
    {
        /// <summary>
        /// This is null until Initialize is called, so anything reading Current must run after
        /// initialization.
        /// </summary>
        public static IPlatform Current { get; private set; }

        public static void Initialize(IPlatform p)
        {
            Current = p;
        }
    }
}
