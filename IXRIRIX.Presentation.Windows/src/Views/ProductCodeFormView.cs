/*
 * Shows a window for typing an access code, and on its first show decides by itself whether to
 * appear or to run discovery at once. SetVisibleCore makes that decision once, raises
 * PerformDiscovery when a code is already known, and either shows a splash screen or opens the
 * splash gate itself. Proceed is reached from the splash close and from both discovery callbacks,
 * and acts on the shared _splashFormClosed and _discoveryState fields. It moves on to login after
 * a successful discovery, or enables and shows this form for manual entry. The buttons raise
 * Action events to quit, go to login or reset the code, or they start discovery again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Windows.Controls;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Utils;
using DialogResult = System.Windows.Forms.DialogResult;

namespace IXRIRIX.Presentation.Windows.Views
{
    using EventArgs = System.EventArgs;
    [ViewBehaviour(ViewCreationMethod.CreateHandle)]
    [BrandableProperty("Icon", "LoginWindowIconImage")]
    [BrandableProperty("Font", "GeneralFont")]
    [BrandableField("Font", "GeneralHeadingFont", new string[] { "label1", "productCodeTextBox" }, Ordinal = 1)]
    public class ProductCodeFormView : TranslatableFormView, ICommonActionsFragment, IDiscoveryFragment
    {
        // Manual is the zero value, so a new form starts in manual entry until discovery sets
        // Started.
        private enum DiscoveryState
        {
            Manual,
            Started,
            Finished,
            Error
        }

        // Gate read by Proceed; it stays false until the splash closes or the branch without a
        // splash sets it.
        private bool _splashFormClosed;

        // Written only by the discovery callbacks; Proceed reads it to choose between navigating
        // away and showing the form.
        private DiscoveryState _discoveryState;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private LinkLabel dontKnowLinkLabel;
        private TableLayoutPanel tableLayoutPanel2;
        private Button okButton;
        private Button cancelButton;
        private TextBox productCodeTextBox;
        private NonTranslableControlsComponent nonTranslableControlsComponent1;

        // The getter returns the stored Uri's string form, or null when the setter hid the link.
        [Browsable(false)]
        [Brandable("ProductCodeWindowDontKnowMyProductCodeUrlString")]
        private string DontKnowMyProductCodeUrl
        {
            get { return dontKnowLinkLabel.Tag?.ToString(); }
            // Anything that is not an absolute URI, including null or empty, hides the help link,
            // so the click handler only ever sees a Uri or null.
            set
            {
                if(Uri.TryCreate(value, UriKind.Absolute, out var uri))
                {
                    dontKnowLinkLabel.Tag = uri;
                    dontKnowLinkLabel.Visible = true;
                }
                else
                {
                    dontKnowLinkLabel.Tag = null;
                    dontKnowLinkLabel.Visible = false;
                }
            }
        }

        // Branding must come after InitializeComponent, because branded members such as
        // DontKnowMyProductCodeUrl write to controls created there.
        public ProductCodeFormView(IViewPresenter presenter)
        {
            InitializeComponent();
            this.ApplyBranding();

            presenter.View = this;
        }

        // The first time the form is made visible it decides on its own whether to appear: a known
        // code starts discovery before anything is shown, and the form stays hidden until Proceed
        // shows it or navigates away.
        protected override void SetVisibleCore(bool value)
        {
            // The decision runs only while no handle exists, so later Show or Hide calls go
            // straight to the base method.
            if(!IsHandleCreated)
            {
                CreateHandle();

                if(IsProductCodeKnown && !IsChangingProductCode)
                {
                    RaisePerformDiscovery();
                }

                // Hidden by default; only the branch without a splash screen may make the form
                // visible immediately.
                value = false;

                // With a splash screen, Proceed waits for it to close, so the splash and discovery
                // can run in parallel and whichever finishes last moves the flow on.
                if(UcEnvironment.IsFirstRestart && !IsChangingProductCode)
                {
                    SplashForm.Show(!IsProductCodeKnown)
                        .FormClosed += SplashFormOnFormClosed;
                }
                else
                {
                    // Example: an empty code with no splash gives true and the form appears for
                    // typing; a known code gives false and the form stays hidden while discovery
                    // runs.
                    value = !IsProductCodeKnown;
                    if(IsChangingProductCode)
                    {
                        // Invariably, drop into manual entry mode when we're on the Change Access Code screen
                        value = true;
                    }

                    // No splash screen here, so the gate in Proceed must be opened by hand before
                    // calling it.
                    _splashFormClosed = true;
                    // Proceed may call Show here, which re-enters SetVisibleCore; the handle
                    // already exists, so that inner call goes straight to the base.
                    Proceed();
                }
            }

            base.SetVisibleCore(value);
        }

        private void SplashFormOnFormClosed(object sender, FormClosedEventArgs e)
        {
            _splashFormClosed = true;
            Proceed();
        }

        public override bool IsRoot
        {
            get { return true; }
        }

        public event EventHandler<FragmentActionEventArgs> Action;

        // Reads and writes the text box directly, so IsProductCodeKnown reflects whatever was
        // typed or set from outside.
        public string ProductCode
        {
            get { return productCodeTextBox.Text; }
            set { productCodeTextBox.Text = value; }
        }

        private bool IsProductCodeKnown
        {
            get { return !ProductCode.IsNullOrEmpty(); }
        }

        private bool IsChangingProductCode
        {
            // Without a State, this is treated as a normal first-time entry.
            get { return State?.Has("ChangeProductCode") ?? false; }
        }

        public event EventHandler<AsyncEventArgs> PerformDiscovery;

        private void RaisePerformDiscovery()
        {
            // Both callbacks end in Proceed, so the discovery outcome travels through the same
            // gate as the splash close.
            PerformDiscovery.Raise(this, new AsyncEventArgs
            {
                Starting = () =>
                {
                    // The form stays disabled until Proceed re-enables it in the Manual or Error
                    // state.
                    Enabled = false;
                    // While the state is Started, Proceed matches neither branch, so the form is
                    // left hidden or disabled until Completed runs.
                    _discoveryState = DiscoveryState.Started;

                    Proceed();

                    return Task.FromResult(true);
                },
                Completed = exception =>
                {
                    if(exception != null)
                    {
                        // Error puts the user back into manual entry with the form enabled again.
                        MessageBoxUtils.ShowExceptionAsync(exception, "Error");
                    }

                    // Example: a null exception gives Finished and Proceed navigates to login; any
                    // exception gives Error and Proceed shows the form again.
                    _discoveryState = exception == null
                        ? DiscoveryState.Finished
                        : DiscoveryState.Error;

                    Proceed();
                }
            });
        }

        // Called from the splash close and from both discovery callbacks; it acts only once the
        // splash is gone, so the later of the two events decides the outcome.
        private void Proceed()
        {
            // Example: discovery finishes while the splash is still open, so the Completed call
            // returns here, and the later splash close calls Proceed again with the Finished
            // state.
            if(!_splashFormClosed)
            {
                return;
            }

            // A successful discovery skips this form entirely and goes on to login.
            if(_discoveryState == DiscoveryState.Finished)
            {
                Action.Raise(this, FragmentActionEventArgs.Navigate<LoginFormView>());
            }
            else if(_discoveryState == DiscoveryState.Manual ||
		            _discoveryState == DiscoveryState.Error)
            {
                Enabled = true;
                Show();
            }
        }

        #region UI events
        // cancelButton is also the form's CancelButton, so pressing Escape reaches this handler
        // too.
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // When changing a code, cancelling returns to login; otherwise there is no screen to
            // go back to, so the application quits.
            if(IsChangingProductCode)
            {
                Action.Raise(this, FragmentActionEventArgs.Navigate<LoginFormView>());
            }
            else
            {
                Action.Raise(this, FragmentActionEventArgs.Quit());
            }
        }

        // okButton is the AcceptButton, so pressing Enter in the text box also runs this handler.
        private void okButton_Click(object sender, EventArgs e)
        {
            // An empty code on the change screen falls through to a normal discovery instead of
            // saving an empty code.
            if(IsChangingProductCode &&
                !ProductCode.IsNullOrEmpty())
            {
                // A non-empty code on the change screen is handed on as a reset instead of going
                // through discovery on this form.
                Action.Raise(this, FragmentActionEventArgs.ResetProductCode(ProductCode));
            }
            else
            {
                RaisePerformDiscovery();
            }
        }

        private void ProductCodeFormView_Load(object sender, EventArgs e)
        {
        }

        private void dontKnowLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The setter stores only a Uri or null in Tag, so the null check covers a link that
            // has no URL.
            Uri url = dontKnowLinkLabel.Tag.Cast<Uri>();
            if(url != null)
            {
                Platform.Current.OpenUrlInBrowser(url.ToString());
            }
        }

        private void ProductCodeFormView_Shown(object sender, EventArgs e)
        {
            // Puts the caret in the code field as soon as the form is first displayed.
            productCodeTextBox.Select();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components container holds nonTranslableControlsComponent1, which is disposed
            // with it.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Builds a four-row table: a 20-pixel spacer row, then the label and text box side by
        // side, the help link under the text box, and an OK/Cancel panel spanning both columns.
        private void InitializeComponent()
        {
            components = new Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            label1 = new Label();
            dontKnowLinkLabel = new LinkLabel();
            tableLayoutPanel2 = new TableLayoutPanel();
            okButton = new Button();
            cancelButton = new Button();
            productCodeTextBox = new TextBox();
            nonTranslableControlsComponent1 = new NonTranslableControlsComponent(components);
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(label1, 0, 1);
            tableLayoutPanel1.Controls.Add(dontKnowLinkLabel, 1, 2);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 3);
            tableLayoutPanel1.Controls.Add(productCodeTextBox, 1, 1);
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(10);
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(269, 140);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new Point(13, 36);
            label1.Margin = new Padding(3, 0, 20, 0);
            label1.Name = "label1";
            label1.Size = new Size(73, 13);
            label1.TabIndex = 0;
            label1.Text = "Access Code:";
            // 
            // dontKnowLinkLabel
            // 
            dontKnowLinkLabel.Anchor = AnchorStyles.Right;
            dontKnowLinkLabel.AutoSize = true;
            dontKnowLinkLabel.Location = new Point(109, 56);
            dontKnowLinkLabel.Margin = new Padding(3, 0, 3, 10);
            dontKnowLinkLabel.Name = "dontKnowLinkLabel";
            dontKnowLinkLabel.Size = new Size(147, 13);
            dontKnowLinkLabel.TabIndex = 1;
            dontKnowLinkLabel.TabStop = true;
            dontKnowLinkLabel.Text = "I don't know my Access Code";
            dontKnowLinkLabel.LinkClicked += dontKnowLinkLabel_LinkClicked;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.Anchor = AnchorStyles.Top;
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel1.SetColumnSpan(tableLayoutPanel2, 2);
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Controls.Add(okButton, 0, 0);
            tableLayoutPanel2.Controls.Add(cancelButton, 1, 0);
            tableLayoutPanel2.Location = new Point(33, 89);
            tableLayoutPanel2.Margin = new Padding(0, 10, 0, 10);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new Size(202, 31);
            tableLayoutPanel2.TabIndex = 23;
            // 
            // okButton
            // 
            okButton.BackColor = Color.FromArgb(22, 60, 159);
            okButton.FlatAppearance.BorderColor = Color.FromArgb(141, 141, 141);
            okButton.FlatStyle = FlatStyle.Flat;
            okButton.ForeColor = Color.White;
            okButton.Location = new Point(3, 3);
            okButton.Name = "okButton";
            okButton.Size = new Size(95, 25);
            okButton.TabIndex = 0;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += okButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.FlatAppearance.BorderColor = Color.Gray;
            cancelButton.FlatStyle = FlatStyle.Flat;
            cancelButton.Location = new Point(104, 3);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(95, 25);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // productCodeTextBox
            // 
            productCodeTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            productCodeTextBox.Location = new Point(109, 33);
            productCodeTextBox.Name = "productCodeTextBox";
            productCodeTextBox.Size = new Size(147, 20);
            productCodeTextBox.TabIndex = 0;
            // 
            // ProductCodeFormView
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.White;
            CancelButton = cancelButton;
            ClientSize = new Size(410, 257);
            Controls.Add(tableLayoutPanel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProductCodeFormView";
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += ProductCodeFormView_Load;
            Shown += ProductCodeFormView_Shown;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
