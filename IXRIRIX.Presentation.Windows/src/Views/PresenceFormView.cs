/*
 * Shows presence in a borderless, resizable window that can also dock to a screen edge as an app
 * bar. Beyond the base visual state, it persists only whether the window is docked. The header's
 * pin button toggles DockBar. DockBar and OnAppBarMode keep the header's move, minimize and pin
 * abilities and the resize grip in line with the docked state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Native;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Services.EventBusMessages;
using IXRIRIX.Presentation.Windows.Fragments;
using IView = IXRIRIX.Common.Presentation.IView;
using User32 = IXRIRIX.Common.Windows.Native.User32;
using WinForms = System.Windows.Forms;

namespace IXRIRIX.Presentation.Windows.Views
{
  [ViewBehaviour(ViewCreationMethod.ManualOrExtension, Restorable = true)]
  [BrandableProperty(nameof(Control.MinimumSize), nameof(global::IXRIRIX.Common.Branding.Branding.Skin.PresenceWindowMinSize))]
  [BrandableProperty(nameof(Control.BackColor), nameof(global::IXRIRIX.Common.Branding.Branding.Skin.GeneralDarkHeaderBackColor))]
  [BrandableProperty(nameof(Form.Icon), nameof(global::IXRIRIX.Common.Branding.Branding.Skin.PresenceWindowIconImage))]
  public partial class PresenceFormView : HideOnAppBarTranslatableFormView
  {
    private WinForms.FormWindowState _lastWindowState;

    public PresenceFormView(IViewPresenter presenter)
    {
      // The designer's controls must exist before ApplyBranding sets the branded MinimumSize,
      // BackColor and Icon declared on the class.
      InitializeComponent();
      this.ApplyBranding();
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      presenter.View = this;
      // Seeds the last window state so the first Resize repaints only on a real state change.
      _lastWindowState = WindowState;
    }

    public override IEnumerable<IFragment> Fragments
    {
      get { return new IFragment[] { fullPresenceControlFragment1 }; }
    }

    public override void SaveVisualState(Dictionary<string, string> dict)
    {
      base.SaveVisualState(dict);
      // Stored as the bool's text, "True" or "False", which LoadVisualState parses back.
      dict["Docked"] = IsDocked.ToString();
    }

    public override void LoadVisualState(Dictionary<string, string> dict)
    {
      base.LoadVisualState(dict);
      // A missing key leaves the dock state alone. A value that fails to parse falls back to
      // false, so a docked window would be undocked.
      if (dict.TryGetValue("Docked", out var docked))
      {
        var dockOrUnDock = docked.ToSafe(false);
        // DockBar runs only when the saved flag differs from the current state, so loading the
        // same state twice does nothing.
        if (dockOrUnDock == true && IsDocked == false)
        {
          DockBar(true);
        }
        else if (dockOrUnDock == false && IsDocked == true) 
        {
          DockBar(false);
        }
      }
    }

    private void PresenceFormView_Load(object sender, System.EventArgs e)
    {
    }

    private void PresenceHeaderControl1_Close(object sender, System.EventArgs e)
    {
      Close();
    }

    private void presenceHeaderControl1_Minimize(object sender, System.EventArgs e)
    {
      WindowState = WinForms.FormWindowState.Minimized;
    }

    private void PresenceFormView_Resize(object sender, System.EventArgs e)
    {
      // Repaints only when the window state changes, for example from Normal to Minimized, not on
      // every size change.
      if (_lastWindowState != WindowState)
      {
        this.Invalidate();
        _lastWindowState = WindowState;
      }
    }

    private void PresenceFormView_ResizeEnd(object sender, System.EventArgs e)
    {
    }

    private void PresenceFormView_Activated(object sender, System.EventArgs e)
    {
      fullPresenceControlFragment1.ActivateSearch();
    }

    protected override void OnAppBarMode(bool isVisible)
    {
      base.OnAppBarMode(isVisible);
      // Pinning is offered only while app bar mode is on, and switching the mode off undocks the
      // window.
      presenceHeaderControl1.CanPin = isVisible;
      if (!isVisible)
      {
        DockBar(false);
      }
    }

    private bool IsDocked => appBarComponent1.IsAppbarMode;

    private void DockBar(bool dock)
    {
      if (dock)
      {
        var quadrant = Screen.FromControl(this).GetQuadrant(DesktopLocation);
        // Quadrant 2 or 3 of the window's desktop location docks to the top edge; any other
        // quadrant docks to the bottom.
        appBarComponent1.Dock((quadrant == 2 || quadrant == 3) ? AppBarComponent.AppBarEdges.Top : AppBarComponent.AppBarEdges.Bottom);

        // While docked, the window cannot be minimized, resized or moved; undocking restores all
        // three.
        presenceHeaderControl1.CanMinimize = false;
        resizableFormComponent1.Enabled = false;
        presenceHeaderControl1.CanMove = false;
      }
      else
      {
        appBarComponent1.Undock();
        presenceHeaderControl1.CanMove = true;
        resizableFormComponent1.Enabled = true;
        presenceHeaderControl1.CanMinimize = true;
      }
    }

    private void presenceHeaderControl1_Pin(object sender, System.EventArgs e)
    {
      DockBar(!IsDocked);
    }
  }
}
