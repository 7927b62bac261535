/*
 * Acts as the root tray window: a borderless menu that pops up near the mouse after a tray icon
 * click, and hides when it loses focus or a menu action runs. It owns a preview form and an app
 * bar host, hands all visual state to the host, and turns icon hover from either source into
 * preview notifications. Keys typed outside a text box are redirected into the menu's search box.
 * Event bus messages become navigation actions raised through Action, and the app bar mode setting
 * decides whether the tray icon shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Forms;
using IXRIRIX.Common.Windows.Native;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Services.EventBusMessages;
using IXRIRIX.Presentation.Windows.Fragments;

// ReSharper disable once CheckNamespace

namespace IXRIRIX.Presentation.Windows.Views
{
  [ViewBehaviour(ViewCreationMethod.ManualOrExtension, Restorable = true)]
  public partial class TrayFormView : TranslatableFormView, IEventBusFragment, ICommonActionsFragment, IConfigurationFragment
  {
    private readonly PreviewFormView _previewFormView;
    private readonly AppBarHostFormView _appBarHostFormView;
    private bool _isRestored;
    /// <summary>
    /// Stays false until the tray icon is clicked; SetVisibleCore ANDs it in, so any earlier Show
    /// leaves the form hidden.
    /// </summary>
    private bool _canBeVisible = false;

    public TrayFormView(IViewPresenter presenter, PreviewFormView previewFormView, AppBarHostFormView appBarHostFormView)
    {
      _previewFormView = previewFormView;
      _previewFormView.Owner = this;
      _appBarHostFormView = appBarHostFormView;
      // The host's visual state changes are re-raised as this form's own.
      _appBarHostFormView.VisualStateChanged += AppBarHostFormViewOnVisualStateChanged;

      InitializeComponent();
      this.ApplyBranding();

      _appBarHostFormView.IconMouseMove += AppBarHostFormViewOnIconMouseMove;
      presenter.View = this;
      // The what's-new browser opens only when the flag is set, but WhatsNewShown is called either
      // way.
      if (UcEnvironment.ShowWhatsNew)
      {
        var frm = new BrowserForm()
        {
          TopMost = true,
          Text = (string)(TranslatedString)"What's new"
        };
        frm.Navigate(UcEnvironment.WhatsNewUrl);
        frm.Show(null);
      }
      UcEnvironment.WhatsNewShown();
    }

    public override void SaveVisualState(Dictionary<string, string> dict)
    {
      // The base implementation is not called, so only the app bar host's state is written and
      // read.
      _appBarHostFormView.SaveVisualState(dict);
    }

    public override void LoadVisualState(Dictionary<string, string> dict)
    {
      _appBarHostFormView.LoadVisualState(dict);
    }

    private void AppBarHostFormViewOnVisualStateChanged(object sender, System.EventArgs e)
    {
      RaiseVisualStateChanged();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      _appBarHostFormView.Dispose();
    }

    public override bool IsRoot => true;

    public override IEnumerable<IFragment> Fragments
    {
      get { return new IFragment[] { trayMenuControlFull1, notifyIconOrForm }; }
    }

    protected override bool ProcessKeyPreview(ref Message msg)
    {
      // Catches messages with code 0x102 aimed at any window that is neither the search box nor a
      // TextBox. They are sent to the search box and reported as handled, skipping the base
      // preview.
      if (msg.Msg == 0x102 && msg.HWnd != trayMenuControlFull1.SearchTextBoxHandle && Control.FromHandle(msg.HWnd) is not TextBox)
      {
        if (!trayMenuControlFull1.IsSearchActivated)
        {
          // An empty search is opened first when none is active, so the forwarded input has a
          // target.
          trayMenuControlFull1.ActivateEmptySearch();
        }

        User32.SendMessage(trayMenuControlFull1.SearchTextBoxHandle, (uint)msg.Msg, msg.WParam, msg.LParam);

        return true;
      }

      return base.ProcessKeyPreview(ref msg);
    }

    public override void Attached()
    {
      base.Attached();
      // Restore is raised at most once, and only when Action has subscribers; an Attached call
      // without subscribers leaves it for a later call.
      if (_isRestored == false && Action != null)
      {
        _isRestored = true;
        Action.Raise(this, FragmentActionEventArgs.Restore());
      }
    }

    protected override void SetVisibleCore(bool value)
    {
      // Every request to show is vetoed until _canBeVisible is true, while hiding always goes
      // through.
      base.SetVisibleCore(value && _canBeVisible);
    }

    public event EventHandler<FragmentActionEventArgs> Action;

    private void MainForm_Shown(object sender, System.EventArgs e)
    {
    }

    private void MainForm_VisibleChanged(object sender, System.EventArgs e)
    {
      if (!Visible)
      {
        trayMenuControlFull1.HardReset();
        return;
      }

      var screen = Screen.PrimaryScreen.WorkingArea;
      // Left is the mouse X unless the form would pass the primary working area's width. For
      // example, width 1920, form 400 and mouse 1700 give 2100, so Left becomes 1520. The bottom
      // edge sits on the working area's bottom.
      Left = (MousePosition.X + Width) < screen.Width ? MousePosition.X : screen.Width - Width;
      Top = screen.Bottom - Height;
    }

    private void MainForm_Deactivate(object sender, System.EventArgs e)
    {
      Hide();
    }

    private void MainForm_Load(object sender, System.EventArgs e)
    {
    }

    private void MainFormView_Activated(object sender, System.EventArgs e)
    {
      // Takes the working area of the screen under the mouse, or the primary one when none
      // contains it. The cast to a nullable rectangle lets FirstOrDefault yield null for the ??
      // fallback.
      var screen = Screen.AllScreens.Where(w => w.WorkingArea.Contains(MousePosition)).Select(s => s.WorkingArea)
                          .Cast<System.Drawing.Rectangle?>().FirstOrDefault() 
                ?? Screen.PrimaryScreen.WorkingArea;
      var ended = MousePosition.X;
      // Same rule against that screen's right edge: mouse 3500, Right 3840 and Width 400 give
      // 3900, so Left becomes 3440.
      Left = (ended + Width) < screen.Right ? ended : screen.Right - Width;
      Top = screen.Bottom - Height;
    }

    private void MainFormView_Leave(object sender, System.EventArgs e)
    {
    }

    private void MainFormView_MouseLeave(object sender, System.EventArgs e)
    {
    }

    private void MainFormView_MouseClick(object sender, MouseEventArgs e)
    {
    }

    private void MainFormView_KeyUp(object sender, KeyEventArgs e)
    {
    }

    private void AppBarHostFormViewOnIconMouseMove(object sender, System.EventArgs e)
    {
      _previewFormView.ActivateNotifications();
    }

    private void notifyIconOrForm_IconMouseMove(object sender, System.EventArgs e)
    {
      _previewFormView.ActivateNotifications();
    }

    private void notifyIconOrForm_IconClicked(object sender, System.EventArgs e)
    {
      _canBeVisible = true;
      // The flag must be set before Show, or SetVisibleCore would keep the form hidden.
      Show();
      Activate();
      BringToFront();
      TopMost = true;
    }


    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      base.OnFormClosing(e);
      // A user close is cancelled so the form survives; closes for other reasons go ahead.
      e.Cancel = (e.CloseReason == CloseReason.UserClosing);
    }

    public override void ShowAgain()
    {
    }

    private void trayMenuControlFull1_Load(object sender, System.EventArgs e)
    {

    }

    private void trayMenuControlFull1_ActionPerformed(object sender, System.EventArgs e)
    {
      Hide();
    }

    #region Implementation of IEventBusFragment

    public bool HandleEventBusMessage(IEventBusMessage obj)
    {
      Logger.Trace($"{nameof(obj)}: {obj}");
      // Each known message type goes to its handler, whose result is returned; any other type
      // returns false.
      switch (obj)
      {
        case NavigateEventBusMessage nebm:
          return HandleNavigate(nebm);
        case CrmActionEventBusMessage ceebm:
          return HandleCrmAction(ceebm);
        case CrmAddContactEventBusMessage ccaebm:
          return HandleCrmAdd(ccaebm);
        case CrmShowContactEventBusMessage scebm:
          return HandleCrmShow(scebm);
        case QuitEventBusMessage qebm:
          return HandleLogoutOrQuit(qebm);
      }

      return false;
    }

    private bool HandleCrmShow(CrmShowContactEventBusMessage scebm)
    {
      // If the app bar host is visible, the item is shown there, with the record preferred over
      // the contact. Otherwise a ContactFormView opens with state keyed by the record's UniqueId,
      // or by the contact's Id when there is no record.
      if(_appBarHostFormView.Visible)
      {
        _appBarHostFormView.ShowItem(AppBarMenuControlFragment.ItemType.Contact, scebm.Record ?? (object)scebm.Contact);
      }
      else
      {
        var so = StateObject.New(scebm.Record?.UniqueId ?? scebm.Contact.Id);
        // Only the non-null models are added to the state.
        scebm.Contact.IfNotNull(f => so.Add("#ContactModel", f));
        scebm.Record.IfNotNull(f => so.Add("#CrmAddressBookRecordModel", f));
        Action.Raise(this, FragmentActionEventArgs.Navigate<ContactFormView>(so));
      }

      return true;
    }

    private bool HandleNavigate(NavigateEventBusMessage obj)
    {
      Action.Raise(this, FragmentActionEventArgs.Navigate(obj.ViewRole));
      return true;
    }

    private bool HandleLogoutOrQuit(QuitEventBusMessage obj)
    {
      _appBarHostFormView?.Dispose();
      _previewFormView?.Close();
      return true;
    }

    private bool HandleCrmAdd(CrmAddContactEventBusMessage obj)
    {
      // The contact info is always passed on; the call source only when the message carries one.
      var so = StateObject.New(null).Add("#CrmContactInfoModel", obj.Info);

      if(obj.Call != null)
      {
        so.Add("#CallSourceModel", obj.Call);
      }
      Action.Raise(this, FragmentActionEventArgs.Navigate<AddContactFormView>(so));
      return false;
    }

    private bool HandleCrmAction(CrmActionEventBusMessage obj)
    {
      // Actions spanning several records open SearchFormView with the whole action; single-record
      // actions are matched by ActionId.
      if (obj.Action.IsMultiple)
      {
        Action.Raise(this, FragmentActionEventArgs.Navigate<SearchFormView>(StateObject.New(null).Add("#CrmAddinActionModel", obj.Action)));
        return true;
      }

      switch (obj.Action.ActionId)
      {
        case "ShowRecordInEditMode":
        case "ShowRecord":
          // Both show actions open the edit form with the add-in id, the record id and the record
          // itself; any other ActionId returns false.
          Action.Raise(this, FragmentActionEventArgs.Navigate<EditCrmContactFormView>(StateObject.New(null)
                                                                                                 .Add("#CrmAddinId", obj.Action.Addin.AddinId)
                                                                                                 .Add("#CrmAddinRecordId", obj.Action.Record.RecordId)
                                                                                                 .Add("#CrmAddressBookRecordModel", obj.Action.Record)));
          return true;

        default:
          break;
      }

      return false;
    }

    #endregion

    #region Implementation of IConfigurationFragment

    public IEnumerable<string> RequiredConfigurationItems
    {
      get
      {
        return new[]
        {
          "ConfigurationItems.AppBarMode"
        };
      }
    }

    public void LoadConfigItem(string name, string value)
    {
      switch (name)
      {
        case "ConfigurationItems.AppBarMode":
          // An unparsable value falls back to NotificationTray, and disabled app bar branding
          // forces it. The tray icon is shown only in that mode.
          var mode = value.ToSafeEnum<AppBarMode>(AppBarMode.NotificationTray);
          if (!global::IXRIRIX.Common.Branding.Branding.General.AppBarEnabled.Value)
          {
            mode = AppBarMode.NotificationTray;
          }

          if (mode == AppBarMode.NotificationTray)
          {
            notifyIconOrForm.ShowTrayIcon();
          }
          else
          {
            notifyIconOrForm.HideTrayIcon();
          }

          break;
      }
    }

    #endregion

    private void closeOnEscComponent1_EscapePressed(object sender, CancelEventArgs e)
    {
      // Escape is cancelled only while search is active with a non-empty query; otherwise the
      // close-on-escape component, set to hide, acts.
      e.Cancel = trayMenuControlFull1.IsSearchActivated && !trayMenuControlFull1.SearchQuery.IsNullOrEmpty();
    }
  }
}
