namespace IXRIRIX.Presentation.Windows.Fragments
{
    partial class CallActionsControlFragment2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.actionToolStrip = new IXRIRIX.Common.Windows.Controls.CustomToolStrip();
            this.modeToolStripLabel = new IXRIRIX.Common.Windows.Controls.ToolStripLabelEx();
            this.telToolStripSpringTextBox = new IXRIRIX.Common.Windows.Controls.ToolStripSpringTextBox();
            this.okToolStripButton = new IXRIRIX.Common.Windows.Controls.ToolStripButtonEx();
            this.cancelToolStripButton = new IXRIRIX.Common.Windows.Controls.ToolStripButtonEx();
            this.menuToolStrip = new IXRIRIX.Common.Windows.Controls.CustomToolStrip();
            this.b1ToolStripButton = new IXRIRIX.Common.Windows.Controls.ToolStripButtonEx();
            this.b2ToolStripButton = new IXRIRIX.Common.Windows.Controls.ToolStripButtonEx();
            this.b3ToolStripButton = new IXRIRIX.Common.Windows.Controls.ToolStripButtonEx();
            this.b4ToolStripButton = new IXRIRIX.Common.Windows.Controls.ToolStripButtonEx();
            this.b5ToolStripButton = new IXRIRIX.Common.Windows.Controls.ToolStripButtonEx();
            this.acdOutgoingPanel = new System.Windows.Forms.Panel();
            this.outgoingComboBox = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.acdCustomToolStrip2 = new IXRIRIX.Common.Windows.Controls.CustomToolStrip();
            this.acdAvailToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.assistanceToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.acdQueuesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.acdCustomToolStrip1 = new IXRIRIX.Common.Windows.Controls.CustomToolStrip();
            this.outcomeToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.nonTranslableControlsComponent1 = new IXRIRIX.Common.Windows.Components.NonTranslableControlsComponent(this.components);
            this.rootTableLayoutPanel.SuspendLayout();
            this.actionToolStrip.SuspendLayout();
            this.menuToolStrip.SuspendLayout();
            this.acdOutgoingPanel.SuspendLayout();
            this.acdCustomToolStrip2.SuspendLayout();
            this.acdCustomToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootTableLayoutPanel
            // 
            this.rootTableLayoutPanel.ColumnCount = 6;
            this.rootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rootTableLayoutPanel.Controls.Add(this.actionToolStrip, 1, 0);
            this.rootTableLayoutPanel.Controls.Add(this.menuToolStrip, 0, 0);
            this.rootTableLayoutPanel.Controls.Add(this.acdOutgoingPanel, 3, 0);
            this.rootTableLayoutPanel.Controls.Add(this.acdCustomToolStrip2, 4, 0);
            this.rootTableLayoutPanel.Controls.Add(this.acdCustomToolStrip1, 2, 0);
            this.rootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.rootTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.rootTableLayoutPanel.Name = "rootTableLayoutPanel";
            this.rootTableLayoutPanel.RowCount = 1;
            this.rootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rootTableLayoutPanel.Size = new System.Drawing.Size(815, 60);
            this.rootTableLayoutPanel.TabIndex = 1;
            this.rootTableLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel2_Paint);
            // 
            // actionToolStrip
            // 
            this.actionToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.actionToolStrip.AutoSize = false;
            this.actionToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.actionToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.actionToolStrip.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.actionToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modeToolStripLabel,
            this.telToolStripSpringTextBox,
            this.okToolStripButton,
            this.cancelToolStripButton});
            this.actionToolStrip.Location = new System.Drawing.Point(324, 0);
            this.actionToolStrip.Name = "actionToolStrip";
            this.actionToolStrip.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.actionToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.actionToolStrip.Size = new System.Drawing.Size(360, 60);
            this.actionToolStrip.TabIndex = 2;
            this.actionToolStrip.Text = "toolStrip3";
            this.actionToolStrip.Visible = false;
            this.actionToolStrip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStrip3_KeyDown);
            // 
            // modeToolStripLabel
            // 
            this.modeToolStripLabel.AutoSize = false;
            this.modeToolStripLabel.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.modeToolStripLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.modeToolStripLabel.Margin = new System.Windows.Forms.Padding(0);
            this.modeToolStripLabel.MinWidth = MinWidth;
            this.modeToolStripLabel.Name = "modeToolStripLabel";
            this.modeToolStripLabel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.modeToolStripLabel.Size = new System.Drawing.Size(MinWidth, 60);
            this.modeToolStripLabel.Text = "Make call";
            this.modeToolStripLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.modeToolStripLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.modeToolStripLabel, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            // 
            // telToolStripSpringTextBox
            // 
            this.telToolStripSpringTextBox.AcceptsReturn = true;
            this.telToolStripSpringTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.telToolStripSpringTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.telToolStripSpringTextBox.Cue = "Search or enter text to dial";
            this.telToolStripSpringTextBox.Name = "telToolStripSpringTextBox";
            this.telToolStripSpringTextBox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.telToolStripSpringTextBox.Size = new System.Drawing.Size(205, 60);
            this.nonTranslableControlsComponent1.SetTranslatable(this.telToolStripSpringTextBox, IXRIRIX.Common.Windows.TranslatableState.Custom);
            this.telToolStripSpringTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.telToolStripSpringTextBox_KeyDown);
            this.telToolStripSpringTextBox.TextChanged += new System.EventHandler(this.telToolStripSpringTextBox_TextChanged);
            // 
            // okToolStripButton
            // 
            this.okToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.okToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.okToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.okToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.okToolStripButton.Name = "okToolStripButton";
            this.okToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.okToolStripButton.Size = new System.Drawing.Size(28, 57);
            this.okToolStripButton.Text = "OK";
            this.okToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.okToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.okToolStripButton.Click += new System.EventHandler(this.okToolStripButton_Click);
            // 
            // cancelToolStripButton
            // 
            this.cancelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cancelToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.cancelToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cancelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cancelToolStripButton.Name = "cancelToolStripButton";
            this.cancelToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cancelToolStripButton.Size = new System.Drawing.Size(28, 57);
            this.cancelToolStripButton.Text = "Cancel";
            this.cancelToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cancelToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cancelToolStripButton.Click += new System.EventHandler(this.cancelToolStripButton_Click);
            // 
            // menuToolStrip
            // 
            this.menuToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.menuToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.menuToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.menuToolStrip.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.menuToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.b1ToolStripButton,
            this.b2ToolStripButton,
            this.b3ToolStripButton,
            this.b4ToolStripButton,
            this.b5ToolStripButton});
            this.menuToolStrip.Location = new System.Drawing.Point(0, 0);
            this.menuToolStrip.Name = "menuToolStrip";
            this.menuToolStrip.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.menuToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuToolStrip.Size = new System.Drawing.Size(324, 60);
            this.menuToolStrip.TabIndex = 0;
            this.menuToolStrip.Text = "toolStrip1";
            // 
            // b1ToolStripButton
            // 
            this.b1ToolStripButton.AutoSize = false;
            this.b1ToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.b1ToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.b1ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b1ToolStripButton.MinWidth = MinWidth;
            this.b1ToolStripButton.Name = "b1ToolStripButton";
            this.b1ToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.b1ToolStripButton.Size = new System.Drawing.Size(MinWidth, 57);
            this.b1ToolStripButton.Text = "B1";
            this.b1ToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.b1ToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.b1ToolStripButton, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            this.b1ToolStripButton.BoundsChanged += new System.EventHandler(this.OnSizeChanged);
            this.b1ToolStripButton.Click += new System.EventHandler(this.OnButtonClicked);
            this.b1ToolStripButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // b2ToolStripButton
            // 
            this.b2ToolStripButton.AutoSize = false;
            this.b2ToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.b2ToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.b2ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b2ToolStripButton.MinWidth = MinWidth;
            this.b2ToolStripButton.Name = "b2ToolStripButton";
            this.b2ToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.b2ToolStripButton.Size = new System.Drawing.Size(MinWidth, 57);
            this.b2ToolStripButton.Text = "B2";
            this.b2ToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.b2ToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.b2ToolStripButton, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            this.b2ToolStripButton.BoundsChanged += new System.EventHandler(this.OnSizeChanged);
            this.b2ToolStripButton.Click += new System.EventHandler(this.OnButtonClicked);
            this.b2ToolStripButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // b3ToolStripButton
            // 
            this.b3ToolStripButton.AutoSize = false;
            this.b3ToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.b3ToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.b3ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b3ToolStripButton.MinWidth = MinWidth;
            this.b3ToolStripButton.Name = "b3ToolStripButton";
            this.b3ToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.b3ToolStripButton.Size = new System.Drawing.Size(MinWidth, 57);
            this.b3ToolStripButton.Text = "B3";
            this.b3ToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.b3ToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.b3ToolStripButton, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            this.b3ToolStripButton.BoundsChanged += new System.EventHandler(this.OnSizeChanged);
            this.b3ToolStripButton.Click += new System.EventHandler(this.OnButtonClicked);
            this.b3ToolStripButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // b4ToolStripButton
            // 
            this.b4ToolStripButton.AutoSize = false;
            this.b4ToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.b4ToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.b4ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b4ToolStripButton.MinWidth = MinWidth;
            this.b4ToolStripButton.Name = "b4ToolStripButton";
            this.b4ToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.b4ToolStripButton.Size = new System.Drawing.Size(MinWidth, 57);
            this.b4ToolStripButton.Text = "B4";
            this.b4ToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.b4ToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.b4ToolStripButton, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            this.b4ToolStripButton.BoundsChanged += new System.EventHandler(this.OnSizeChanged);
            this.b4ToolStripButton.Click += new System.EventHandler(this.OnButtonClicked);
            this.b4ToolStripButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // b5ToolStripButton
            // 
            this.b5ToolStripButton.AutoSize = false;
            this.b5ToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.b5ToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.b5ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b5ToolStripButton.MinWidth = MinWidth;
            this.b5ToolStripButton.Name = "b5ToolStripButton";
            this.b5ToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.b5ToolStripButton.Size = new System.Drawing.Size(MinWidth, 57);
            this.b5ToolStripButton.Text = "B5";
            this.b5ToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.b5ToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.b5ToolStripButton, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            this.b5ToolStripButton.BoundsChanged += new System.EventHandler(this.OnSizeChanged);
            this.b5ToolStripButton.Click += new System.EventHandler(this.OnButtonClicked);
            this.b5ToolStripButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // acdOutgoingPanel
            // 
            this.acdOutgoingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.acdOutgoingPanel.BackColor = System.Drawing.SystemColors.Control;
            this.acdOutgoingPanel.Controls.Add(this.outgoingComboBox);
            this.acdOutgoingPanel.Controls.Add(this.checkBox1);
            this.acdOutgoingPanel.Controls.Add(this.label1);
            this.acdOutgoingPanel.Location = new System.Drawing.Point(766, 0);
            this.acdOutgoingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.acdOutgoingPanel.Name = "acdOutgoingPanel";
            this.acdOutgoingPanel.Padding = new System.Windows.Forms.Padding(3);
            this.acdOutgoingPanel.Size = new System.Drawing.Size(200, 60);
            this.acdOutgoingPanel.TabIndex = 2;
            // 
            // outgoingComboBox
            // 
            this.outgoingComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.outgoingComboBox.DisplayMember = "TranslatedDisplayName";
            this.outgoingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outgoingComboBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.outgoingComboBox.FormattingEnabled = true;
            this.outgoingComboBox.Location = new System.Drawing.Point(3, 32);
            this.outgoingComboBox.Name = "outgoingComboBox";
            this.outgoingComboBox.Size = new System.Drawing.Size(194, 23);
            this.outgoingComboBox.Sorted = true;
            this.outgoingComboBox.TabIndex = 2;
            this.outgoingComboBox.ValueMember = "Id";
            this.outgoingComboBox.SelectionChangeCommitted += new System.EventHandler(this.outgoingComboBox_SelectionChangeCommitted);
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.AutoSize = true;
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.checkBox1.Location = new System.Drawing.Point(145, 2);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(52, 19);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "Auto";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label1.Location = new System.Drawing.Point(4, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Outgoing number:";
            // 
            // acdCustomToolStrip2
            // 
            this.acdCustomToolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.acdCustomToolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.acdCustomToolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.acdCustomToolStrip2.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.acdCustomToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.acdAvailToolStripDropDownButton,
            this.assistanceToolStripButton,
            this.acdQueuesToolStripButton});
            this.acdCustomToolStrip2.Location = new System.Drawing.Point(966, 0);
            this.acdCustomToolStrip2.Name = "acdCustomToolStrip2";
            this.acdCustomToolStrip2.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.acdCustomToolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.acdCustomToolStrip2.Size = new System.Drawing.Size(212, 60);
            this.acdCustomToolStrip2.TabIndex = 1;
            this.acdCustomToolStrip2.Text = "customToolStrip1";
            this.acdCustomToolStrip2.VisibleChanged += new System.EventHandler(this.acdCustomToolStrip2_VisibleChanged);
            // 
            // acdAvailToolStripDropDownButton
            // 
            this.acdAvailToolStripDropDownButton.AutoSize = false;
            this.acdAvailToolStripDropDownButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.acdAvailToolStripDropDownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.acdAvailToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.acdAvailToolStripDropDownButton.Name = "acdAvailToolStripDropDownButton";
            this.acdAvailToolStripDropDownButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.acdAvailToolStripDropDownButton.Size = new System.Drawing.Size(80, 57);
            this.acdAvailToolStripDropDownButton.Text = "Available";
            this.acdAvailToolStripDropDownButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.acdAvailToolStripDropDownButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.acdAvailToolStripDropDownButton, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            this.acdAvailToolStripDropDownButton.Click += new System.EventHandler(this.acdAvailToolStripButton_Click);
            this.acdAvailToolStripDropDownButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // assistanceToolStripButton
            // 
            this.assistanceToolStripButton.AutoSize = false;
            this.assistanceToolStripButton.Enabled = false;
            this.assistanceToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.assistanceToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.assistanceToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.assistanceToolStripButton.Name = "assistanceToolStripButton";
            this.assistanceToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.assistanceToolStripButton.Size = new System.Drawing.Size(MinWidth, 57);
            this.assistanceToolStripButton.Text = "Assistance";
            this.assistanceToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.assistanceToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.assistanceToolStripButton.Click += new System.EventHandler(this.assistanceToolStripButton_Click);
            this.assistanceToolStripButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // acdQueuesToolStripButton
            // 
            this.acdQueuesToolStripButton.AutoSize = false;
            this.acdQueuesToolStripButton.Enabled = false;
            this.acdQueuesToolStripButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.acdQueuesToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.acdQueuesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.acdQueuesToolStripButton.Name = "acdQueuesToolStripButton";
            this.acdQueuesToolStripButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.acdQueuesToolStripButton.Size = new System.Drawing.Size(MinWidth, 57);
            this.acdQueuesToolStripButton.Text = "Queues";
            this.acdQueuesToolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.acdQueuesToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.acdQueuesToolStripButton.Click += new System.EventHandler(this.acdQueuesToolStripButton_Click);
            this.acdQueuesToolStripButton.EnabledChanged += new System.EventHandler(this.acdQueuesToolStripButton_EnabledChanged);
            this.acdQueuesToolStripButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // acdCustomToolStrip1
            // 
            this.acdCustomToolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.acdCustomToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.acdCustomToolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.acdCustomToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.acdCustomToolStrip1.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.acdCustomToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.outcomeToolStripDropDownButton});
            this.acdCustomToolStrip1.Location = new System.Drawing.Point(684, 0);
            this.acdCustomToolStrip1.Name = "acdCustomToolStrip1";
            this.acdCustomToolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.acdCustomToolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.acdCustomToolStrip1.Size = new System.Drawing.Size(82, 60);
            this.acdCustomToolStrip1.TabIndex = 1;
            this.acdCustomToolStrip1.Text = "customToolStrip2";
            // 
            // outcomeToolStripDropDownButton
            // 
            this.outcomeToolStripDropDownButton.AutoSize = false;
            this.outcomeToolStripDropDownButton.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder24;
            this.outcomeToolStripDropDownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.outcomeToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.outcomeToolStripDropDownButton.Margin = new System.Windows.Forms.Padding(0);
            this.outcomeToolStripDropDownButton.Name = "outcomeToolStripDropDownButton";
            this.outcomeToolStripDropDownButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.outcomeToolStripDropDownButton.Size = new System.Drawing.Size(80, 57);
            this.outcomeToolStripDropDownButton.Text = "Outcome";
            this.outcomeToolStripDropDownButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.outcomeToolStripDropDownButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nonTranslableControlsComponent1.SetTranslatable(this.outcomeToolStripDropDownButton, IXRIRIX.Common.Windows.TranslatableState.NonTranslatable);
            this.outcomeToolStripDropDownButton.Click += new System.EventHandler(this.outcomeToolStripDropDownButton_Click);
            this.outcomeToolStripDropDownButton.TextChanged += new System.EventHandler(this.OnButtonTextChanged);
            // 
            // nonTranslableControlsComponent1
            // 
            this.nonTranslableControlsComponent1.CustomTranslatableInfo += new System.EventHandler<IXRIRIX.Common.Windows.Components.NonTranslableControlsComponent.CustomTranslatableInfoEventArgs>(this.nonTranslableControlsComponent1_CustomTranslatableInfo);
            // 
            // CallActionsControlFragment2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.rootTableLayoutPanel);
            this.Name = "CallActionsControlFragment2";
            this.Size = new System.Drawing.Size(815, 60);
            this.Load += new System.EventHandler(this.CallActionsControlFragment2_Load);
            this.rootTableLayoutPanel.ResumeLayout(false);
            this.rootTableLayoutPanel.PerformLayout();
            this.actionToolStrip.ResumeLayout(false);
            this.actionToolStrip.PerformLayout();
            this.menuToolStrip.ResumeLayout(false);
            this.menuToolStrip.PerformLayout();
            this.acdOutgoingPanel.ResumeLayout(false);
            this.acdOutgoingPanel.PerformLayout();
            this.acdCustomToolStrip2.ResumeLayout(false);
            this.acdCustomToolStrip2.PerformLayout();
            this.acdCustomToolStrip1.ResumeLayout(false);
            this.acdCustomToolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private IXRIRIX.Common.Windows.Controls.CustomToolStrip menuToolStrip;
        private IXRIRIX.Common.Windows.Controls.ToolStripButtonEx b3ToolStripButton;
        private IXRIRIX.Common.Windows.Controls.ToolStripButtonEx b2ToolStripButton;
        private IXRIRIX.Common.Windows.Controls.ToolStripButtonEx b4ToolStripButton;
        private IXRIRIX.Common.Windows.Controls.ToolStripButtonEx b5ToolStripButton;
        private IXRIRIX.Common.Windows.Controls.CustomToolStrip actionToolStrip;
        private IXRIRIX.Common.Windows.Controls.ToolStripLabelEx modeToolStripLabel;
        private IXRIRIX.Common.Windows.Controls.ToolStripSpringTextBox telToolStripSpringTextBox;
        private IXRIRIX.Common.Windows.Controls.ToolStripButtonEx okToolStripButton;
        private IXRIRIX.Common.Windows.Controls.ToolStripButtonEx cancelToolStripButton;
        private IXRIRIX.Common.Windows.Controls.ToolStripButtonEx b1ToolStripButton;
        private IXRIRIX.Common.Windows.Controls.CustomToolStrip acdCustomToolStrip2;
        private System.Windows.Forms.ToolStripButton assistanceToolStripButton;
        private System.Windows.Forms.ToolStripButton acdQueuesToolStripButton;
        private System.Windows.Forms.Panel acdOutgoingPanel;
        private System.Windows.Forms.ComboBox outgoingComboBox;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel rootTableLayoutPanel;
        private IXRIRIX.Common.Windows.Controls.CustomToolStrip acdCustomToolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton outcomeToolStripDropDownButton;
        private System.Windows.Forms.ToolStripDropDownButton acdAvailToolStripDropDownButton;
        private IXRIRIX.Common.Windows.Components.NonTranslableControlsComponent nonTranslableControlsComponent1;
    }
}
