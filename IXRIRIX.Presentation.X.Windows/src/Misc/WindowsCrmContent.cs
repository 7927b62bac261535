/*
 * Supplies a CRM add-in content block that either defers entirely to the base XCrmContent (legacy)
 * or shows a single full-width Configure... button. Clicking that button opens a new modal
 * ContentForm, which rebuilds a two-column table from the configuration's controls. Each control
 * is paired with an optional label whose enabled state follows the control's Enabled property.
 * After layout, the form's client height is shrunk to fit the table.
 */
#pragma warning disable CA1416

using System;
using System.Collections.Generic;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.X;
using IXRIRIX.Common.X.Content;
using IXRIRIX.Common.X.Content.Wrappers;
using IXRIRIX.Common.Xml;
using IXRIRIX.Presentation.X.Misc;
using System.Windows.Forms;
using System.ComponentModel;
using MyWebWindow;
using MyWebWindow.Extensions;
using IXRIRIX.Common.Windows;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.CrmAddins;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Utils;
using ComponentExtensions = IXRIRIX.Common.Windows.Extensions.ComponentExtensions;
using ControlExtensions = IXRIRIX.Common.Windows.Extensions.ControlExtensions;


namespace IXRIRIX.Presentation.X.Windows.Misc
{
    using EventArgs = System.EventArgs;
    public class WindowsCrmContent : XCrmContent
    {
        private readonly string _title;
        private readonly bool _isLegacy;
        private readonly DxButtonWrapper _button;

        public WindowsCrmContent(string title, bool isLegacy, ICrmConfiguration config) 
            : base(title, config)
        {
            _title = title;
            _isLegacy = isLegacy;

            // Non-legacy content consists only of this button, and Attach, Detach and
            // CreateContent all route to it.
            _button = new DxButtonWrapper("button", "dxButton", "Button", XContentWidth.Full)
            {
                IsTextTranslated = true,
                Text = "Configure..."
            };

            _button.Clicked += (sender, args) =>
            {
                // Each click builds a new form, so the controls are recreated from the current
                // configuration every time it opens.
                var form = new ContentForm
                {
                    Text = title
                };

                form.PopulateConfig(config);
                form.ShowDialog();
            };

        }

        public override void Detach(WebWindow parent)
        {
            if (_isLegacy)
            {
                base.Detach(parent);
                return;
            }
            _button.Detach(parent);
        }

        public override void Attach(WebWindow parent)
        {
            if (_isLegacy)
            {
                base.Attach(parent);
                return;
            }

            _button.Attach(parent);
        }

        public override XContent CreateContent()
        {
            if (_isLegacy)
            {
                return base.CreateContent();
            }
            return new XContent(_title,
                new List<XContentElement> { _button.CreateElement() });
        }

    }


    [BrandableProperty("Font", "ConfigPaneFont", Ordinal = 0)]
    public class ContentForm : Form
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanelControls;
        private NonTranslableControlsComponent nonTranslableControlsComponent1;
        private TranslatableFormComponent translatableFormComponent1;

        public ContentForm()
        {
            InitializeComponent();
            this.ApplyBranding();
            // The height cap is far above the width cap, so tall configurations grow vertically
            // and scroll through AutoScroll.
            MinimumSize = new System.Drawing.Size(150, 150).DpiAware();
            MaximumSize = new System.Drawing.Size(600, 9999).DpiAware();
        }

        public void PopulateConfig(ICrmConfiguration config)
        {
            // Passed by ref, so whatever CreateControl stores here carries over to later controls
            // and is applied to each one through SetTranslatable.
            TranslatableState mode = default;

            try
            {
                // Clearing first means repeated calls rebuild the table instead of appending to
                // it; the finally block resumes layout even if building a control throws.
                tableLayoutPanelControls.SuspendLayout();
                tableLayoutPanelControls.Controls.Clear();
                tableLayoutPanelControls.RowStyles.Clear();
                tableLayoutPanelControls.RowCount = 0;

                // A 1x1 size run through DpiAware yields per-axis scale factors, which are used
                // for the margins, the anchoring test and the sizing rules.
                var sizeFactor = new System.Drawing.Size(1, 1).DpiAware();
                foreach (var ctrl in config.Controls)
                {
                    var control =
                        WinFormsConfigControls.CreateControl(ctrl, ref mode)!;

                    Label? label = null;
                    if (ctrl.NeedsLabel)
                    {
                        label = new Label
                        {
                            Text = ctrl.Label,
                            Enabled = ctrl.Enabled,
                            AutoSize = true,
                            Margin = new Padding(10 * sizeFactor.Width, 4 * sizeFactor.Height,
                                10 * sizeFactor.Width, 4 * sizeFactor.Height)
                        };

                        // This is an integer ratio of heights: with a factor of 1, a 60px control
                        // beside a 20px label gives 3 > 1, so the label pins to the top; a 25px
                        // control gives 1, so the label stays vertically centred.
                        label.Anchor = control.Height / label.Height > sizeFactor.Height
                            ? AnchorStyles.Left | AnchorStyles.Top
                            : AnchorStyles.Left;

                        // Keeps the label's Enabled in step with later changes to the control's
                        // Enabled; the initial value was copied when the label was created.
                        ctrl.PropertyChanged += (sender, e) =>
                        {
                            if (e.PropertyName.Equals("Enabled"))
                            {
                                label.SmartInvoke(() => label.Enabled = ctrl.Enabled);
                            }
                        };
                    }

                    nonTranslableControlsComponent1.SetTranslatable(control, mode);

                    // Rows without a label pass null for the first column cell.
                    tableLayoutPanelControls.AddRowControls(new RowStyle(SizeType.AutoSize), new Control[] { label, control }, -1);
                    UiUtils.ApplySizingRules(control, sizeFactor.Width, sizeFactor.Height);
                }
            }
            finally
            {
                tableLayoutPanelControls.ResumeLayout(true);
                // Height becomes table top plus table height plus bottom padding, for example 3 +
                // 200 + 3 = 206, and the width is unchanged; this is queued with Post rather than
                // set inline.
                this.Post(() => ClientSize = new System.Drawing.Size(ClientSize.Width, tableLayoutPanelControls.Top + tableLayoutPanelControls.Height + Padding.Bottom));
            }

        }
        private void WindowsCrmContentForm_Load(object sender,
            EventArgs e)
        {
            
        }

        /// <summary>
        /// components owns the two form components created in InitializeComponent, so disposing it
        /// releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            tableLayoutPanelControls = new TableLayoutPanel();
            nonTranslableControlsComponent1 = new NonTranslableControlsComponent(components);
            translatableFormComponent1 = new TranslatableFormComponent(components);
            SuspendLayout();

            tableLayoutPanelControls.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanelControls.AutoSize = true;
            tableLayoutPanelControls.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanelControls.ColumnCount = 2;
            tableLayoutPanelControls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanelControls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tableLayoutPanelControls.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanelControls.Name = "tableLayoutPanelControls";
            tableLayoutPanelControls.RowCount = 1;
            tableLayoutPanelControls.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelControls.Size = new System.Drawing.Size(484, 0);
            tableLayoutPanelControls.TabIndex = 0;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(492, 365);
            Controls.Add(tableLayoutPanelControls);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ContentForm";
            Padding = new Padding(3);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "WindowsCrmContentForm";
            Load += WindowsCrmContentForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
#pragma warning restore CA1416
