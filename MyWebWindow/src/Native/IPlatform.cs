/*
 * Platform entry point creating browsers and windows and exposing screens, mouse position and the
 * ScalingFactor that DpiAware multiplies by.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MyWebWindow.Native
{
    public interface IPlatform
    {
        IBrowser CreateBrowser();
        INativeWebWindow CreateWindow(NativeWindowConfiguration cfg);
        Point MouseLocation { get; }
        SizeF ScalingFactor { get; }
        string RootFolder { get; }
        void DoEvents();
        void Destroy();
        IEnumerable<Screen> Screens { get; }
    }
}
