/*
 * A native window that initializes the shared UiContext once, when the first handle among these
 * windows is created, after the base handling runs.
 */
using IXRIRIX.Common.Platform;
using MyWebWindow.Native;
using MyWebWindow.Winforms;
using System;


namespace IXRIRIX.Presentation.X.Windows;
using EventArgs = System.EventArgs;

public class XWindowsForm : WinformsNativeWindow {
    public XWindowsForm(NativeWindowConfiguration cfg)
        : base(cfg) { }


    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);

        if (!UiContext.IsInitialized)
        {
            UiContext.Initialize();
        }
    }

   
}
