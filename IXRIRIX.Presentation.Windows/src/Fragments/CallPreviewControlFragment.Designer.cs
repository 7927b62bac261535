namespace IXRIRIX.Presentation.Windows.Fragments
{
	partial class CallPreviewControlFragment
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.indigoPanel = new System.Windows.Forms.Panel();
			this.borderLineLabel = new System.Windows.Forms.Label();
			this.ddiPictureBox = new System.Windows.Forms.PictureBox();
			this.localContactLabel = new System.Windows.Forms.Label();
			this.callActionsControl = new IXRIRIX.Presentation.Windows.Fragments.CallActionsControlFragment();
			this.contactPreviewControl = new IXRIRIX.Presentation.Windows.Fragments.ContactPreviewControlFragment();
			this.nonTranslableControlsComponent1 = new IXRIRIX.Common.Windows.Components.NonTranslableControlsComponent(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.indigoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ddiPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.indigoPanel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.callActionsControl, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.contactPreviewControl, 0, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(494, 201);
			this.tableLayoutPanel1.TabIndex = 3;
			this.tableLayoutPanel1.SizeChanged += new System.EventHandler(this.tableLayoutPanel1_SizeChanged);
			this.tableLayoutPanel1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.tableLayoutPanel1_ControlAdded);
			this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
			// 
			// indigoPanel
			// 
			this.indigoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.indigoPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(227)))), ((int)(((byte)(249)))));
			this.indigoPanel.Controls.Add(this.borderLineLabel);
			this.indigoPanel.Controls.Add(this.ddiPictureBox);
			this.indigoPanel.Controls.Add(this.localContactLabel);
			this.indigoPanel.Location = new System.Drawing.Point(0, 133);
			this.indigoPanel.Margin = new System.Windows.Forms.Padding(0);
			this.indigoPanel.Name = "indigoPanel";
			this.indigoPanel.Size = new System.Drawing.Size(494, 32);
			this.indigoPanel.TabIndex = 6;
			this.indigoPanel.Visible = false;
			// 
			// borderLineLabel
			// 
			this.borderLineLabel.BackColor = System.Drawing.Color.Red;
			this.borderLineLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.borderLineLabel.Location = new System.Drawing.Point(0, 0);
			this.borderLineLabel.Name = "borderLineLabel";
			this.borderLineLabel.Size = new System.Drawing.Size(494, 1);
			this.borderLineLabel.TabIndex = 2;
			this.borderLineLabel.Text = "label1";
			// 
			// ddiPictureBox
			// 
			this.ddiPictureBox.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder16;
			this.ddiPictureBox.Location = new System.Drawing.Point(9, 11);
			this.ddiPictureBox.Name = "ddiPictureBox";
			this.ddiPictureBox.Size = new System.Drawing.Size(10, 10);
			this.ddiPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.ddiPictureBox.TabIndex = 1;
			this.ddiPictureBox.TabStop = false;
			// 
			// localContactLabel
			// 
			this.localContactLabel.AutoSize = true;
			this.localContactLabel.Location = new System.Drawing.Point(25, 10);
			this.localContactLabel.Name = "localContactLabel";
			this.localContactLabel.Size = new System.Drawing.Size(35, 13);
			this.localContactLabel.TabIndex = 0;
			this.localContactLabel.Text = "label1";
			this.nonTranslableControlsComponent1.SetTranslatable(this.localContactLabel, IXRIRIX.Common.Windows.TranslatableState.TurnedOff);
			// 
			// callActionsControl
			// 
			this.callActionsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.callActionsControl.CanAnswer = false;
			this.callActionsControl.CanCancel = false;
			this.callActionsControl.CanCompleteTransfer = false;
			this.callActionsControl.CanConference = false;
			this.callActionsControl.CanConsult = false;
			this.callActionsControl.CanHangup = false;
			this.callActionsControl.CanHold = false;
			this.callActionsControl.CanTransfer = false;
			this.callActionsControl.CanUnhold = false;
			this.callActionsControl.DefaultAction = IXRIRIX.Common.DefaultAction.Unassigned;
			this.callActionsControl.Location = new System.Drawing.Point(0, 165);
			this.callActionsControl.Margin = new System.Windows.Forms.Padding(0);
			this.callActionsControl.Name = "callActionsControl";
			this.callActionsControl.Size = new System.Drawing.Size(494, 36);
			this.callActionsControl.TabIndex = 3;
			this.callActionsControl.Tel = "";
			this.callActionsControl.Load += new System.EventHandler(this.callActionsControl_Load);
			// 
			// contactPreviewControl
			// 
			this.contactPreviewControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.contactPreviewControl.AutoSize = true;
			this.contactPreviewControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.contactPreviewControl.BackColor = System.Drawing.Color.White;
			this.contactPreviewControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.contactPreviewControl.Location = new System.Drawing.Point(0, 0);
			this.contactPreviewControl.Margin = new System.Windows.Forms.Padding(0);
			this.contactPreviewControl.Name = "contactPreviewControl";
			this.contactPreviewControl.ShowActions = true;
			this.contactPreviewControl.ShowNotes = true;
			this.contactPreviewControl.Size = new System.Drawing.Size(494, 133);
			this.contactPreviewControl.TabIndex = 0;
			this.contactPreviewControl.Load += new System.EventHandler(this.contactPreviewControl_Load);
			this.contactPreviewControl.SizeChanged += new System.EventHandler(this.contactPreviewControl_SizeChanged);
			// 
			// CallPreviewControlFragment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Black;
			this.BackColorSwitch = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CallPreviewControlFragment";
			this.Size = new System.Drawing.Size(494, 201);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.indigoPanel.ResumeLayout(false);
			this.indigoPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ddiPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ContactPreviewControlFragment contactPreviewControl;
		private System.Windows.Forms.Panel indigoPanel;
		private CallActionsControlFragment callActionsControl;
		private System.Windows.Forms.Label localContactLabel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.PictureBox ddiPictureBox;
		private System.Windows.Forms.Label borderLineLabel;
		private IXRIRIX.Common.Windows.Components.NonTranslableControlsComponent nonTranslableControlsComponent1;
	}
}
