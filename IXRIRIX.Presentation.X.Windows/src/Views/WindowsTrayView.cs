/*
 * Presents the tray through a root TrayForm that hides itself on its first show request and
 * carries a notify-icon-or-form fragment. The view exposes that fragment plus an event-bus
 * handler. It requests the AppBarMode item, and loading that item shows the tray icon.
 */
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.X.Misc;
using IXRIRIX.Presentation.X.Views;
using MyWebWindow.Native;
using System.Collections.Generic;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.X.Windows.Views;


public class WindowsTrayView : TrayView, IConfigurationFragment
{
    private class TrayForm : XWindowsForm
    {
        private bool _isFirstTime = true;
       
        public TrayForm() : base(new NativeWindowConfiguration()
        {
        })
        {
            NotifyIconOrFormFragment = 
                new NotifyIconOrFormFragment(Components);

        }

        protected override void SetVisibleCore(bool value)
        {
            // Only the first visibility request is forced to false; later show and hide calls pass
            // through unchanged.
            if (_isFirstTime)
            {
                value = false;
                _isFirstTime = false;
                // Mono ticks Windows Forms timers only once the thread's main form has loaded; this root never shows, so it counts as loaded.
                typeof(System.Windows.Forms.Form).GetField("is_loaded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(this, true);
            }

            base.SetVisibleCore(value);
        }

        public NotifyIconOrFormFragment NotifyIconOrFormFragment { get; }

    }

    private readonly  CommonEventBusFragmentHandler _commonEventBusFragment;

    public WindowsTrayView(IViewPresenter presenter) 
        : base(new TrayForm(), presenter)
    {
        _commonEventBusFragment = new CommonEventBusFragmentHandler();
    }

    public override IEnumerable<IFragment> Fragments
    {
        get
        {
            // A new list is built on every read, holding the tray form's fragment first and then
            // the event-bus handler.
            var frags = new List<IFragment>();
            // The constructor passes a TrayForm to the base view, and this cast relies on that.
            var trayForm = (TrayForm)NativeWebWindow;
            frags.Add(trayForm.NotifyIconOrFormFragment);
            frags.Add(_commonEventBusFragment);

            return frags;
        }
    }

    public IEnumerable<string> RequiredConfigurationItems => ["ConfigurationItems.AppBarMode"];

    public void LoadConfigItem(string name, string value)
    {
        // Any other item name is ignored; for AppBarMode the value itself is not read, so every
        // value shows the icon.
        if (name != "ConfigurationItems.AppBarMode")
        {
            return;
        }

        var trayForm = (TrayForm)NativeWebWindow;
        trayForm.NotifyIconOrFormFragment.ShowTrayIcon();
    }
}
