using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ChromiumHost;
using MyWebWindow.Native;
using MyWebWindow.Winforms;
using Screen = MyWebWindow.Native.Screen;

namespace MyWebWindow.WinformsCef
{
    /// <summary>
    /// Windows Forms windows whose pages are shown by the chromium browser control.
    /// </summary>
    public class WinformsCefPlatform : IPlatform
    {
        private SizeF? _scaling;

        public virtual IBrowser CreateBrowser()
        {
            return new WinformsCefBrowser();
        }

        public virtual INativeWebWindow CreateWindow(NativeWindowConfiguration cfg)
        {
            return new WinformsNativeWindow(cfg);
        }

        public Point MouseLocation => Control.MousePosition;

        /// <summary>
        /// Screen DPI relative to 96.
        /// </summary>
        public SizeF ScalingFactor
        {
            get
            {
                if (_scaling == null)
                {
                    using (var c = new Control())
                    using (var g = c.CreateGraphics())
                        _scaling = new SizeF(g.DpiX / 96f, g.DpiY / 96f);
                }
                return _scaling.Value;
            }
        }

        public string RootFolder => System.AppDomain.CurrentDomain.BaseDirectory;

        public void DoEvents()
        {
            Application.DoEvents();
        }

        /// <summary>
        /// The program ends: the browser engine is shut, and the process ends once Main has returned,
        /// as on Windows. Mono would wait there for pool threads it cannot stop (work blocked inside a
        /// finally, where Mono's sockets run their callbacks).
        /// </summary>
        public void Destroy()
        {
            ChromiumProcess.Shutdown();
            System.AppDomain.CurrentDomain.ProcessExit += (s, e) => System.Environment.Exit(System.Environment.ExitCode);
        }

        public IEnumerable<Screen> Screens =>
            System.Windows.Forms.Screen.AllScreens.Select(s => new Screen(s.DeviceName, s.WorkingArea, s.Primary)).ToArray();
    }
}
