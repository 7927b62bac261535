/*
 * A platform whose CreateWindow returns XWindowsForm, so its windows initialize UiContext on
 * handle creation.
 */
using MyWebWindow.Native;
using MyWebWindow.WinformsCef;

namespace IXRIRIX.Presentation.X.Windows;


public class XWindowsPlatform : WinformsCefPlatform
{
    public override INativeWebWindow CreateWindow(
        NativeWindowConfiguration cfg)
    {
        return new XWindowsForm(cfg);
    }
}
