/*
 * Lets the user pick a CRM integration from a dropdown, see its features, and either apply it or
 * enter an unlock code. The constructor builds the controls and keeps the list disabled until
 * AvailableAddins supplies entries. Any text or selection change runs one matcher. The matcher
 * finds the entry by caption, switches between the Set button and the unlock row, and rebuilds the
 * features table. The Set and Unlock buttons raise the Added and Unlock events. Their
 * AsyncEventArgs callbacks report errors and reset the list. Each entry is owner-drawn with an
 * icon, its caption and a type indicator image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Controls;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Extensions;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;
using IXRIRIX.Presentation.Windows.Fragments.Configuration;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Localization;
using IXRIRIX.Domain.Services;
using IXRIRIX.Presentation.Fragments.Configuration;
using IXRIRIX.Common.Configuration.Options;
using IXRIRIX.Common.Configuration;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Graphics.Default.Extensions;
using BaseControl = IXRIRIX.Presentation.Windows.Controls.BaseControl;
using Button = System.Windows.Forms.Button;
using TextBox = System.Windows.Forms.TextBox;

namespace IXRIRIX.Presentation.Windows.Fragments.Configuration
{
    /// <summary>
    /// The selection state is held only in the combo box and the unlock text box; the class keeps
    /// no separate fields for it.
    /// </summary>
    [ConfigFragment(ConfigFragmentType.AddCrmAddIn)]
    [BrandableProperty("Font", "ConfigPaneFont")]
    public class AddNewCrmAddinCfgControlFragment : BaseControl, IAddNewCrmAddinCfgFragment
    {
        private const string PleaseWaitText = "Please wait...";
        /// <summary>
        /// This prompt is not an entry in the list, so while it is shown the matcher finds no item
        /// unless an entry has the same caption.
        /// </summary>
        private const string PleaseSelectText = "(Please select)";

        private IContainer components;
        private Label label1;
        private Button button1;
        private ComboBoxEx comboBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label unlockLabel;
        private TextBox unlockTextBox;
        private Button unlockButton;
        private Panel panel1;
        private Panel panel2;
        private TableLayoutPanel featuresTableLayoutPanel;
        private Label featuresLabel;

        /// <summary>
        /// These four images are filled by ApplyBranding in the constructor and read later by
        /// DrawItem and UpdateFeatures.
        /// </summary>
        [Brandable("AddinFeatureEnabledImage")]
        private Image AddinFeatureEnabledImage
        {
            get; set;
        }

        [Brandable("AddinFeatureDisabledImage")]
        private Image AddinFeatureDisabledImage
        {
            get; set;
        }

        [Brandable("AddCrmLegacyImage")]
        private Image LegacyAddinImage
        {
            get; set;
        }

        [Brandable("AddCrmVenusImage")]
        private Image VenusAddinImage
        {
            get; set;
        }

        public AddNewCrmAddinCfgControlFragment()
        {
            // This must run first, because every control field is null until it has run.
            InitializeComponent();

            this.ApplyBranding();

            // Shown until AvailableAddins is assigned; that setter re-enables the list and swaps
            // this text for the select prompt.
            this.comboBox1.Text = (string)(TranslatedString)PleaseWaitText;
            // This stays disabled until the AvailableAddins setter enables it.
            this.comboBox1.Enabled = false;
        }

        private void ComboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Index -1 is passed when there is no item to paint, such as the empty edit
                // portion.
                if (-1 != e.Index)
                {
                    // Entries that are not CrmAddinInfoViewModel are skipped completely, including
                    // their background.
                    if (comboBox1.Items[e.Index] is CrmAddinInfoViewModel item)
                    {
                        e.DrawBackground();

                        // The focus rectangle is drawn only when the NoFocusRect flag is clear.
                        if (0 == (e.State & DrawItemState.NoFocusRect))
                        {
                            e.DrawFocusRectangle();
                        }

                        // The icon closest to 16x16 is requested, and the resizing hint is
                        // ignored. The icon is null when Info or IconSet is missing.
                        Image icon = item.Info?.IconSet?.GetClosest(new Common.Graphics.Primitives.UcSizeF(16, 16), out bool needsResizing)?.ToImage();

                        SizeF size = new SizeF(16, 16);

                        if (null != icon)
                        {
                            // Icons smaller than 16x16 are drawn at their own size and never
                            // scaled up; larger ones are squeezed into 16x16.
                            size.Width = Math.Min(16, icon.Width);
                            size.Height = Math.Min(16, icon.Height);

                            // Width and height are capped separately, so a 32x24 icon is drawn at
                            // 16x16 and its aspect ratio is lost. The icon sits 1 pixel in from
                            // the left and is centred vertically; for example, a 20-high row with
                            // a 12-high icon gives Top + 4.
                            e.Graphics.DrawImage(icon, e.Bounds.Left + 1, e.Bounds.Top + (e.Bounds.Height - size.Height) / 2, size.Width, size.Height);
                        }

                        // Additional stuff
                        Image versionIndicator = (item.Info?.Type.IsLegacy ?? false) ? this.LegacyAddinImage : this.VenusAddinImage;

                        if (null != item.Info)
                        {
                            // The indicator is right-aligned at its own pixel size and centred
                            // vertically. It is drawn only when Info exists, so the null fallback
                            // above only picks an image that is never used.
                            e.Graphics.DrawImage(versionIndicator, new Rectangle(e.Bounds.Right - versionIndicator.Width, e.Bounds.Top + (e.Bounds.Height - versionIndicator.Height) / 2, versionIndicator.Width, versionIndicator.Height), new Rectangle(0, 0, versionIndicator.Width, versionIndicator.Height), GraphicsUnit.Pixel);
                        }

                        // Text starts two pixels past the icon slot, which is 16 wide even when no
                        // icon was drawn, so captions stay aligned across entries.
                        e.Graphics.DrawString(item.DisplayText, e.Font, 0 == (e.State & DrawItemState.Selected) ? SystemBrushes.MenuText : SystemBrushes.HighlightText, e.Bounds.Left + 2 + size.Width, e.Bounds.Top + (e.Bounds.Height - e.Graphics.MeasureString(item.DisplayText, e.Font).Height) / 2);
                    }
                }
            }
            catch (Exception ex)
            {
                // Drawing errors are logged and swallowed so one bad entry cannot break painting
                // of the whole list.
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Both TextChanged and SelectedIndexChanged route here, so typing a caption and picking
        /// from the list give the same result.
        /// </summary>
        private void UpdateOnTextChangedOrSelectedIndexChanged()
        {

            // The match is by display text, case-insensitive, so typed text that equals an entry's
            // caption counts as choosing it. No match, including the placeholder prompts, hides
            // the unlock row and leaves Set enabled while the features list keeps its last
            // contents.
            CrmAddinInfoViewModel item = comboBox1.AllItems.Cast<CrmAddinInfoViewModel>().FirstOrDefault(f => f.DisplayText.Equals((string)(TranslatedString)this.comboBox1.Text, StringComparison.OrdinalIgnoreCase));

            if (null == item)
            {
                button1.Enabled = true;
                unlockLabel.Visible = this.unlockTextBox.Visible = unlockButton.Visible = false;
                return;
            }

            // The "#OtherApplication" entry is not an integration to apply but a prompt for an
            // unlock code, so it shows the code row and disables the Set button instead.
            bool unlock = "#OtherApplication" == item.Id;

            // This chained assignment shows or hides the label, text box and button of the unlock
            // row together.
            unlockLabel.Visible = this.unlockTextBox.Visible = unlockButton.Visible = unlock;
            button1.Enabled = !unlock;

            // This also runs for the unlock entry; if that entry has no Info, the features section
            // is hidden.
            UpdateFeatures(item.Info);
        }
        /// <summary>
        /// Called with no argument to hide the features section.
        /// </summary>
        private void UpdateFeatures(CrmAddinInfo selectedInfo = null)
        {
            if (null == selectedInfo)
            {
                this.featuresTableLayoutPanel.Visible = false;
                this.featuresLabel.Visible = false;
                return;
            }

            // ActivateInline is given this control as its host for each feature. ToArray runs the
            // query once so the count check below uses the same items.
            CrmAddinInfoFeatureViewModel[] features = CrmAddinInfoFeatureViewModel.GetFeatures(selectedInfo).Select(s => s.ActivateInline(this)).ToArray();

            // An integration with no features hides the label and table rather than showing an
            // empty heading.
            bool hasFeatures = 0 != features.Length;

            this.featuresTableLayoutPanel.Visible = hasFeatures;
            this.featuresLabel.Visible = hasFeatures;

            if (!hasFeatures)
            {
                return;
            }

            // Old rows and row styles are cleared before adding, otherwise each selection would
            // append below the previous feature list; layout is suspended so the panel resizes
            // once.
            this.featuresTableLayoutPanel.SuspendLayout();
            this.featuresTableLayoutPanel.Controls.Clear();
            this.featuresTableLayoutPanel.RowCount = 0;
            // This also removes the designer's single percent row, so every feature row gets the
            // AutoSize style added below.
            this.featuresTableLayoutPanel.RowStyles.Clear();

            // Populate
            
            foreach (CrmAddinInfoFeatureViewModel feature in features)
            {
                // Each row fills the table's two columns: a 16x16 enabled or disabled marker, then
                // the translated description.
                this.featuresTableLayoutPanel.AddRowControls(new RowStyle(SizeType.AutoSize),
                    new Control[] {
                        new PictureBox() { Image = (feature.Enabled) ? this.AddinFeatureEnabledImage : this.AddinFeatureDisabledImage, Size = new Size(16, 16), Anchor = AnchorStyles.Left },
                        new Label() { Text = feature.TranslatedDescription, AutoSize = true, Anchor = AnchorStyles.Left },
                    });
            }

            // This pairs with the SuspendLayout above; the early return for an empty list happens
            // before suspending, so the two stay balanced.
            this.featuresTableLayoutPanel.ResumeLayout();
        }

        private void ComboBox1_TextChanged(object sender, System.EventArgs e)
        {
            UpdateOnTextChangedOrSelectedIndexChanged();
        }

        /// <summary>
        /// Write-only: replaces the whole list and resets the selection. A null array gives an
        /// empty list.
        /// </summary>
        public CrmAddinInfoViewModel[] AvailableAddins
        {
            set
            {
                // The list is enabled before the reset so that the prompt text below can be set.
                this.comboBox1.Enabled = true;

                this.comboBox1.Reset();
                // Setting Text raises TextChanged. The prompt matches no entry, so the unlock row
                // is hidden and Set is enabled.
                this.comboBox1.Text = (string)(TranslatedString)PleaseSelectText;

                var allItems = new List<CrmAddinInfoViewModel>();

                if (null != value)
                {
                    allItems.AddRange(value);
                }

                // The caller's array is copied into a new list, so later changes to that array do
                // not reach the combo box.
                this.comboBox1.AllItems = allItems.Cast<object>().ToList();
            }
        }

        /// <summary>
        /// The value is the entry's Id, per ValueMember.
        /// </summary>
        public string SelectedAddinId
        {
            get
            {
                // This relies on ValueMember being "Id". When nothing is selected, SelectedValue
                // is null and the cast returns null.
                return (string)this.comboBox1.SelectedValue;
            }

            set
            {
                // Assigning a value selects the entry whose Id matches; the resulting
                // SelectedIndexChanged runs the matcher.
                this.comboBox1.SelectedValue = value;
            }
        }

        public string UnlockCode
        {
            get
            {
                // The text is returned as typed, without trimming.
                return this.unlockTextBox.Text;
            }

            set
            {
                this.unlockTextBox.Text = value;
            }
        }

        /// <summary>
        /// Subscribers get an AsyncEventArgs and report back through its callbacks. With no
        /// subscriber, the null-conditional invoke does nothing and the list is not reset.
        /// </summary>
        public event EventHandler<AsyncEventArgs> Added;
        public event EventHandler<AsyncEventArgs> Unlock;

        // Frame Event Handling

        private void button1_Click(object sender, System.EventArgs e)
        {
            // The handler reports back through Completed; whether or not it failed, the selection
            // is reset and the features hidden so the panel is ready for another pick.
            this.Added?.Invoke(this, new AsyncEventArgs()
            {
                Completed = (exception) =>
                {
                    if (null != exception)
                    {
                        // The exception detail is shown under the title "Error".
                        MessageBoxUtils.ShowException(exception, "Error", null);
                    }

                    // Resetting and then setting the prompt text triggers the matcher again, which
                    // finds no entry and re-enables Set.
                    this.comboBox1.Reset();
                    this.comboBox1.Text = (string)(TranslatedString)PleaseSelectText;

                    this.UpdateFeatures();
                }
            });
        }

        private void unlockTextBox_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void unlockButton_Click(object sender, System.EventArgs e)
        {
            // Starting clears the entered code before the handler works with it, so it is read
            // through UnlockCode inside the handler before Starting runs, if at all.
            this.Unlock?.Invoke(this, new AsyncEventArgs()
            {
                Starting = () =>
                {
                    this.unlockTextBox.Text = string.Empty;
                    // Starting returns an already completed task.
                    return System.Threading.Tasks.Task.FromResult(true);
                },
                Completed = (exception) =>
                {
                    if (null != exception)
                    {
                        // Any failure is reported as an invalid code; the exception detail is not
                        // shown.
                        MessageBox.Show((string)(TranslatedString)"That code is invalid.", (string)(TranslatedString)"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // The list is reset so newly unlocked integrations can be picked fresh;
                    // features are not hidden here.
                    this.comboBox1.Reset();
                    // Setting the prompt triggers the no-match path, which hides the unlock row
                    // again.
                    this.comboBox1.Text = (string)(TranslatedString)PleaseSelectText;
                }
            });
        }

        private void unlockLabel_Click(object sender, System.EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateOnTextChangedOrSelectedIndexChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // base.Dispose always runs last, whether or not the component container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-row grid with a label column, a stretching middle column and a button
        /// column. Row 0 holds the integration picker and Set. Row 1 holds the hidden unlock code
        /// row. Row 2 holds the hidden features label and table. The combo box is owner-drawn with
        /// fixed-height items. Its DisplayMember and ValueMember are what the matcher and
        /// SelectedAddinId depend on, and the constructor replaces its design-time text.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.button1 = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.unlockButton = new Button();
            this.unlockLabel = new Label();
            this.panel1 = new Panel();
            this.comboBox1 = new ComboBoxEx();
            this.panel2 = new Panel();
            this.unlockTextBox = new TextBox();
            this.featuresTableLayoutPanel = new TableLayoutPanel();
            this.featuresLabel = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();

            // label1
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0, 10);
            this.label1.Margin = new Padding(0, 0, 20, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Integration";

            // button1
            this.button1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.button1.AutoSize = true;
            this.button1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.button1.Location = new Point(636, 5);
            this.button1.MinimumSize = new Size(133, 0);
            this.button1.Name = "button1";
            this.button1.Size = new Size(133, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Set";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);

            // tableLayoutPanel1
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.unlockButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.unlockLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.featuresTableLayoutPanel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.featuresLabel, 0, 2);
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(772, 88);
            this.tableLayoutPanel1.TabIndex = 3;

            // unlockButton
            this.unlockButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.unlockButton.AutoSize = true;
            this.unlockButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.unlockButton.Location = new Point(636, 37);
            this.unlockButton.MinimumSize = new Size(133, 0);
            this.unlockButton.Name = "unlockButton";
            this.unlockButton.Size = new Size(133, 23);
            this.unlockButton.TabIndex = 6;
            this.unlockButton.Text = "Unlock";
            this.unlockButton.UseVisualStyleBackColor = true;
            this.unlockButton.Visible = false;
            this.unlockButton.Click += new EventHandler(this.unlockButton_Click);

            // unlockLabel
            this.unlockLabel.Anchor = AnchorStyles.Left;
            this.unlockLabel.AutoSize = true;
            this.unlockLabel.Location = new Point(0, 42);
            this.unlockLabel.Margin = new Padding(0, 0, 20, 0);
            this.unlockLabel.Name = "unlockLabel";
            this.unlockLabel.Size = new Size(59, 13);
            this.unlockLabel.TabIndex = 0;
            this.unlockLabel.Text = "Enter code";
            this.unlockLabel.Visible = false;
            this.unlockLabel.Click += new EventHandler(this.unlockLabel_Click);

            // panel1
            this.panel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Location = new Point(82, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(548, 27);
            this.panel1.TabIndex = 7;

            // comboBox1
            this.comboBox1.AllItems = new List<object>();
            this.comboBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBox1.DisplayMember = "DisplayText";
            this.comboBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new Point(3, 3);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(542, 21);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.Text = "Blah";
            this.comboBox1.ValueMember = "Id";
            this.comboBox1.DrawItem += new DrawItemEventHandler(this.ComboBox1_DrawItem);
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.TextChanged += new EventHandler(this.ComboBox1_TextChanged);

            // panel2
            this.panel2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.AutoSize = true;
            this.panel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.unlockTextBox);
            this.panel2.Location = new Point(82, 36);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(548, 26);
            this.panel2.TabIndex = 8;

            // unlockTextBox
            this.unlockTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.unlockTextBox.Location = new Point(3, 3);
            this.unlockTextBox.Name = "unlockTextBox";
            this.unlockTextBox.Size = new Size(542, 20);
            this.unlockTextBox.TabIndex = 5;
            this.unlockTextBox.Visible = false;
            this.unlockTextBox.TextChanged += new EventHandler(this.unlockTextBox_TextChanged);

            // featuresTableLayoutPanel
            this.featuresTableLayoutPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.featuresTableLayoutPanel.AutoSize = true;
            this.featuresTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.featuresTableLayoutPanel.ColumnCount = 2;
            this.featuresTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.featuresTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.featuresTableLayoutPanel.Location = new Point(89, 76);
            this.featuresTableLayoutPanel.Margin = new Padding(10);
            this.featuresTableLayoutPanel.Name = "featuresTableLayoutPanel";
            this.featuresTableLayoutPanel.RowCount = 1;
            this.featuresTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.featuresTableLayoutPanel.Size = new Size(534, 0);
            this.featuresTableLayoutPanel.TabIndex = 9;
            this.featuresTableLayoutPanel.Visible = false;

            // featuresLabel
            this.featuresLabel.AutoSize = true;
            this.featuresLabel.Location = new Point(0, 75);
            this.featuresLabel.Margin = new Padding(0, 10, 20, 0);
            this.featuresLabel.Name = "featuresLabel";
            this.featuresLabel.Size = new Size(51, 13);
            this.featuresLabel.TabIndex = 0;
            this.featuresLabel.Text = "Features:";
            this.featuresLabel.Visible = false;
            this.featuresLabel.Click += new EventHandler(this.unlockLabel_Click);

            // AddNewCrmAddinCfgControlFragment
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "AddNewCrmAddinCfgControlFragment";
            this.Size = new Size(776, 88);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
