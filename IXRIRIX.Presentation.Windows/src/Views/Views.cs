using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Fragments;

namespace IXRIRIX.Presentation.Windows.Views
{
    using EventArgs = System.EventArgs;

    /// <summary>
    /// The call preview near the notification area: shows the current call without taking focus.
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.Singleton)]
    public class PreviewFormView : FormView, ICallListFragment
    {
        /// <summary>
        /// Docked to fill, the preview takes the whole client area.
        /// </summary>
        private readonly CallPreviewControlFragment2 _preview = new CallPreviewControlFragment2 { Dock = DockStyle.Fill };
        private ObservableCollectionEx<MergedCallViewModel> _calls;

        public PreviewFormView(IViewPresenter presenter)
        {
            // With a tool window frame and no taskbar button, the preview stays out of the
            // taskbar; Manual lets ActivateNotifications place it.
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(320, 120);
            Controls.Add(_preview);
            this.ApplyBranding();
            // The presenter is bound last, after the controls and branding are in place.
            presenter.View = this;
        }

        public override IEnumerable<IFragment> Fragments => new IFragment[] { _preview };

        /// <summary>
        /// The window is shown without taking focus from the application in use.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        public ObservableCollectionEx<MergedCallViewModel> Calls
        {
            get => _calls;
            set
            {
                // The old collection is unsubscribed so it can no longer change the preview after
                // being replaced.
                if (_calls != null)
                    _calls.CollectionChanged -= CallsOnCollectionChanged;
                _calls = value;
                if (_calls != null)
                    _calls.CollectionChanged += CallsOnCollectionChanged;
                // Syncs the preview with the new collection at once; the handler does not read its
                // event arguments, so null is passed.
                CallsOnCollectionChanged(this, null);
            }
        }

        /// <summary>
        /// Shows the preview at the bottom right of the screen when there is a call.
        /// </summary>
        public void ActivateNotifications()
        {
            // With no call the window stays hidden.
            if (_preview.Call == null)
            {
                return;
            }

            // Always the primary screen's bottom right; for example, Right 1920 and Width 336 give
            // Left 1584.
            var area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
            Show();
        }

        private void CallsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the first call is shown; this hides the window when the list empties but never
            // shows it, which is left to ActivateNotifications.
            _preview.Call = _calls?.FirstOrDefault();
            if (_preview.Call == null)
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// The app bar window (the application docked to a screen edge); it shows items such as a
    /// contact in its menu.
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.Singleton, Restorable = true)]
    public class AppBarHostFormView : FormView
    {
        private readonly AppBarMenuControlFragment _menu = new AppBarMenuControlFragment { Dock = DockStyle.Fill };
        private readonly ContactFullPreviewControlFragment _contact = new ContactFullPreviewControlFragment { Dock = DockStyle.Fill, Visible = false };

        public AppBarHostFormView(IViewPresenter presenter)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            // Added first, the contact preview is in front of the menu; both fill, so it covers
            // the menu while visible.
            Controls.Add(_contact);
            Controls.Add(_menu);
            // Mouse moves over the menu are passed on as IconMouseMove.
            _menu.MouseMove += (s, e) => IconMouseMove.Raise(this);
            presenter.View = this;
        }

        public override IEnumerable<IFragment> Fragments => new IFragment[] { _menu, _contact };

        public event EventHandler IconMouseMove;

        /// <summary>
        /// Shows an item (for a contact: its preview).
        /// </summary>
        public void ShowItem(AppBarMenuControlFragment.ItemType type, object item)
        {
            switch (type)
            {
                case AppBarMenuControlFragment.ItemType.Contact:
                    // Takes a ContactViewModel, or wraps a ContactModel; anything else gives null
                    // and hides the preview.
                    _contact.Contact = item as ContactViewModel ?? (item is UC.Domain.Models.ContactModel c ? new ContactViewModel(c) : null);
                    _contact.Visible = _contact.Contact != null;
                    break;
            }
        }
    }

    /// <summary>
    /// Base of the windows that show one fragment filling them.
    /// </summary>
    public abstract class FragmentFormView<T> : TranslatableFormView where T : Control, IFragment, new()
    {
        protected FragmentFormView(IViewPresenter presenter, string title, Size size)
        {
            // T needs a parameterless constructor; the fragment exists before the presenter is
            // bound, so Fragments is already filled then.
            Fragment = new T { Dock = DockStyle.Fill };
            Text = title;
            ClientSize = size;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(Fragment);
            this.ApplyBranding();
            // Bound last, after the fragment, size and branding are set.
            presenter.View = this;
        }

        protected T Fragment { get; }

        public override IEnumerable<IFragment> Fragments => new IFragment[] { Fragment };
    }

    /// <summary>
    /// Adds the caller as a CRM contact (#CrmContactInfoModel, #CallSourceModel in the state).
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.AlwaysCreateNew)]
    public class AddContactFormView : FragmentFormView<AddressBookRecordEditControlFragment>
    {
        public AddContactFormView(IViewPresenter presenter) : base(presenter, "Add contact", new Size(400, 500))
        {
        }
    }

    /// <summary>
    /// Lets the user pick one of several CRM records (#CrmAddinActionModel in the state).
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.AlwaysCreateNew)]
    public class SearchFormView : FragmentFormView<AddressBookSearchControlFragment>
    {
        public SearchFormView(IViewPresenter presenter) : base(presenter, "Search", new Size(400, 500))
        {
        }
    }

    /// <summary>
    /// Edits a CRM record (#CrmAddinId, #CrmAddinRecordId, #CrmAddressBookRecordModel in the state).
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.ReuseByStateObject)]
    public class EditCrmContactFormView : FragmentFormView<AddressBookRecordEditControlFragment>
    {
        public EditCrmContactFormView(IViewPresenter presenter) : base(presenter, "Edit contact", new Size(400, 500))
        {
        }
    }

    [ViewBehaviour(ViewCreationMethod.Singleton)]
    public class CallHistoryFormView : FragmentFormView<CallHistoryControlFragment>
    {
        public CallHistoryFormView(IViewPresenter presenter) : base(presenter, "Call History", new Size(360, 500))
        {
        }
    }

    /// <summary>
    /// The WinForms login window.
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.AlwaysCreateNew)]
    public class LoginFormView : TranslatableFormView, ILoginFragment
    {
        private readonly TextBox _user = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _password = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly TextBox _server = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckBox _autoLogin = new CheckBox { Text = "Log in automatically", AutoSize = true };
        private readonly Button _login = new Button { Text = "Login", AutoSize = true };
        private readonly Button _cancel = new Button { Text = "Cancel", AutoSize = true };

        public LoginFormView(IViewPresenter presenter)
        {
            Text = "Login";
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
            // With two columns the table fills row by row, so each label sits left of its box.
            foreach (var (label, box) in new (string, Control)[] { ("User", _user), ("Password", _password), ("Server", _server) })
            {
                table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(box);
            }

            table.Controls.Add(_autoLogin);
            // The checkbox spans both columns; Login and Cancel then share the next row.
            table.SetColumnSpan(_autoLogin, 2);
            table.Controls.Add(_login);
            table.Controls.Add(_cancel);
            Controls.Add(table);
            // Enter logs in and Esc cancels; Cancel quits the application rather than just closing
            // this window.
            AcceptButton = _login;
            CancelButton = _cancel;
            _login.Click += (s, e) => RaisePerformLogin();
            _cancel.Click += (s, e) => Action.Raise(this, FragmentActionEventArgs.Quit());
            this.ApplyBranding();
            presenter.View = this;
        }

        public override bool IsRoot => true;

        private void RaisePerformLogin()
        {
            PerformLogin.Raise(this, new LoginAsyncEventArgs
            {
                Starting = () =>
                {
                    // Disables the whole form so no second login starts while one is pending; true
                    // lets the login go ahead.
                    Enabled = false;
                    return Task.FromResult(true);
                },
                Completed = exception =>
                {
                    // Re-enabled before any error box, so the user can correct the input and
                    // retry.
                    Enabled = true;
                    if (exception != null)
                    {
                        MessageBoxUtils.ShowException(exception, "Login", this);
                        // In partner mode a failed login quits instead of letting the user retry.
                        if (IsPartnerMode)
                        {
                            Action.Raise(this, FragmentActionEventArgs.Quit());
                        }
                    }
                    else
                    {
                        Action.Raise(this, FragmentActionEventArgs.Navigate(ViewRole.Main));
                    }
                }
            });
        }

        public event EventHandler<LoginAsyncEventArgs> PerformLogin;
        public event EventHandler<FragmentActionEventArgs> Action;

        public string Server { get => _server.Text; set => _server.Text = value; }
        public bool AutoLogin { get => _autoLogin.Checked; set => _autoLogin.Checked = value; }
        public string Username { get => _user.Text; set => _user.Text = value; }
        public string Password { get => _password.Text; set => _password.Text = value; }
        public bool UseProxy { get; set; }
        public bool IgnoreInvalidCertificates { get; set; }
        public string Extension { get; set; }
        public CountryViewModel[] Countries { get; set; }
        public string SelectedCountryTwoLetterCode { get; set; }
        public string ProductCode { get; set; }
        public bool CanChangeProductCode { get; set; }
        public bool CanChangeServer { set => _server.Enabled = value; }
        public EnumViewModel[] ConnectionMethods { set { } }
        public string SelectedConnectionMethod { get; set; }
        public EnumViewModel[] DirectoryModes { set { } }
        public string SelectedDirectoryMode { get; set; }
        public bool IsOAuthEnabled { get; set; }
        public LoginAdvancedOptions AdvancedOptions { set { } }
        public bool ShowUser { get; set; }
        public bool ShowExtension { get; set; }
        public bool ShowCountry { get; set; }
        public string ResetPasswordUrl { get; set; }
        public bool IsPartnerMode { get; set; }
    }

    /// <summary>
    /// The branded splash screen, shown for the branded time (the short one when asked).
    /// </summary>
    public class SplashForm : Form
    {
        /// <summary>
        /// Private so the splash is only made through Show.
        /// </summary>
        private SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackgroundImageLayout = ImageLayout.Zoom;
        }

        [Brandable("SplashImage")]
        private Image SplashImage
        {
            get => BackgroundImage;
            set
            {
                BackgroundImage = value;
                // The window takes the image's size; a null image keeps the current size.
                if (value != null)
                {
                    ClientSize = value.Size;
                }
            }
        }

        [Brandable("SplashIntervalMillisecondsInteger")]
        private int LongInterval { get; set; } = 3000;

        [Brandable("SplashMinIntervalMillisecondsInteger")]
        private int ShortInterval { get; set; } = 1000;

        /// <summary>
        /// Shows the splash; it closes itself after the interval.
        /// </summary>
        public static Form Show(bool isShort)
        {
            var form = new SplashForm();
            form.ApplyBranding();
            // Timer.Interval must be above zero, so a branded 0 or a negative value becomes 1 ms.
            var timer = new Timer { Interval = Math.Max(1, isShort ? form.ShortInterval : form.LongInterval) };
            timer.Tick += (s, e) =>
            {
                // The timer is disposed in its first tick, so it fires once and then closes the
                // form.
                timer.Dispose();
                form.Close();
            };
            form.Show();
            // The timer ticks only while a message loop runs; the returned form lets the caller
            // close it sooner.
            timer.Start();
            return form;
        }
    }
}
