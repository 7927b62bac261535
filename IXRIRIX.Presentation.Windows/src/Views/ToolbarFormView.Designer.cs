using System.Drawing;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Controls;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.Windows.Fragments;

namespace IXRIRIX.Presentation.Windows.Views
{
	[BrandableProperty("Font", "GeneralFont")]
	[BrandableProperty("Icon", "TrayMenuPhoneImage")]
	[BrandableField("Image", "GeneralArrowRightImage", "nextCallPictureBox")]
	[BrandableField("Image", "GeneralArrowLeftImage", "prevCallPictureBox")]
	public partial class ToolbarFormView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private CallPreviewControlFragment2 callPreviewControlFragment2;
		private BorderlessFormMoveComponent borderlessFormMoveComponent1;
		private CallActionsControlFragment2 callActionsControlFragment21;
		private PictureBox nextCallPictureBox;
		private PictureBox prevCallPictureBox;
		private TablessControl callsTablessControl;
		private TabPage hasCallsTabPage;
		private TableLayoutPanel tableLayoutPanel3;
		private TabPage noCallsTabPage;
		private Label label1;
		private HoverImageExtenderProvider hoverImageExtenderProvider;
		private ResizableFormComponent resizableFormComponent1;
		private TableLayoutPanel controlTableLayoutPanel;
		private PictureBox dockPictureBox;
		private PictureBox closePictureBox;
		private HatchPanel gripPanel;
		private AppBarComponent appBarComponent1;
		private Panel panel1;
		private AcdQueueListFragment acdQueueListFragment1;
		private Panel rootPanel;
		private ToolTip toolTip1;
		private WorkingAreaWatcher workingAreaWatcher1;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.borderlessFormMoveComponent1 = new BorderlessFormMoveComponent(this.components);
			this.gripPanel = new IXRIRIX.Common.Windows.Controls.HatchPanel();
			this.hoverImageExtenderProvider = new IXRIRIX.Common.Windows.Components.HoverImageExtenderProvider();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rootPanel = new System.Windows.Forms.Panel();
			this.callActionsControlFragment21 = new IXRIRIX.Presentation.Windows.Fragments.CallActionsControlFragment2();
			this.callsTablessControl = new IXRIRIX.Common.Windows.Controls.TablessControl();
			this.hasCallsTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.callPreviewControlFragment2 = new IXRIRIX.Presentation.Windows.Fragments.CallPreviewControlFragment2();
			this.nextCallPictureBox = new System.Windows.Forms.PictureBox();
			this.prevCallPictureBox = new System.Windows.Forms.PictureBox();
			this.noCallsTabPage = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.controlTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.dockPictureBox = new System.Windows.Forms.PictureBox();
			this.closePictureBox = new System.Windows.Forms.PictureBox();
			this.acdQueueListFragment1 = new IXRIRIX.Presentation.Windows.Fragments.AcdQueueListFragment();
			this.resizableFormComponent1 = new IXRIRIX.Common.Windows.Components.ResizableFormComponent(this.components);
			this.appBarComponent1 = new IXRIRIX.Common.Windows.Components.AppBarComponent(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.workingAreaWatcher1 = new IXRIRIX.Common.Windows.Components.WorkingAreaWatcher(this.components);
			this.panel1.SuspendLayout();
			this.rootPanel.SuspendLayout();
			this.callsTablessControl.SuspendLayout();
			this.hasCallsTabPage.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nextCallPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prevCallPictureBox)).BeginInit();
			this.noCallsTabPage.SuspendLayout();
			this.controlTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dockPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// borderlessFormMoveComponent1
			// 
			this.borderlessFormMoveComponent1.Control = this.gripPanel;
			// 
			// gripPanel
			// 
			this.gripPanel.BackColor = System.Drawing.SystemColors.Control;
			this.gripPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gripPanel.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.gripPanel.HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent20;
			this.gripPanel.Location = new System.Drawing.Point(0, 32);
			this.gripPanel.Margin = new System.Windows.Forms.Padding(0);
			this.gripPanel.Name = "gripPanel";
			this.gripPanel.Size = new System.Drawing.Size(16, 206);
			this.gripPanel.TabIndex = 2;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.rootPanel);
			this.panel1.Controls.Add(this.controlTableLayoutPanel);
			this.panel1.Controls.Add(this.acdQueueListFragment1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(1, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(873, 238);
			this.panel1.TabIndex = 5;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// rootPanel
			// 
			this.rootPanel.Controls.Add(this.callActionsControlFragment21);
			this.rootPanel.Controls.Add(this.callsTablessControl);
			this.rootPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.rootPanel.Location = new System.Drawing.Point(0, 0);
			this.rootPanel.Name = "rootPanel";
			this.rootPanel.Size = new System.Drawing.Size(857, 56);
			this.rootPanel.TabIndex = 9;
			this.rootPanel.SizeChanged += new System.EventHandler(this.rootPanel_SizeChanged);
			// 
			// callActionsControlFragment21
			// 
			this.callActionsControlFragment21.AvailableGroupBy = null;
			this.callActionsControlFragment21.BackColor = System.Drawing.SystemColors.Control;
			this.callActionsControlFragment21.CallCenters = null;
			this.callActionsControlFragment21.CanPickup = false;
			this.callActionsControlFragment21.CollapsedGroups = null;
			this.callActionsControlFragment21.GroupBy = IXRIRIX.Common.PresenceGroupBy.None;
			this.callActionsControlFragment21.IsLargeMode = false;
			this.callActionsControlFragment21.Location = new System.Drawing.Point(316, 0);
			this.callActionsControlFragment21.Margin = new System.Windows.Forms.Padding(0);
			this.callActionsControlFragment21.MinimumSize = new System.Drawing.Size(798, 56);
			this.callActionsControlFragment21.Name = "callActionsControlFragment21";
			this.callActionsControlFragment21.Peers = null;
			this.callActionsControlFragment21.SearchText = "";
			this.callActionsControlFragment21.SelectedAgentState = null;
			this.callActionsControlFragment21.Size = new System.Drawing.Size(798, 56);
			this.callActionsControlFragment21.SortBy = IXRIRIX.Common.PresenceSortBy.Name;
			this.callActionsControlFragment21.TabIndex = 3;
			this.callActionsControlFragment21.AcdQueueClicked += new System.EventHandler(this.callActionsControlFragment21_AcdQueueClicked);
			this.callActionsControlFragment21.QueuesVisible += new System.EventHandler(this.callActionsControlFragment21_QueuesVisible);
			this.callActionsControlFragment21.SizeChanged += new System.EventHandler(this.callActionsControlFragment21_SizeChanged);
			// 
			// callsTablessControl
			// 
			this.callsTablessControl.Controls.Add(this.hasCallsTabPage);
			this.callsTablessControl.Controls.Add(this.noCallsTabPage);
			this.callsTablessControl.Location = new System.Drawing.Point(0, 0);
			this.callsTablessControl.Margin = new System.Windows.Forms.Padding(0);
			this.callsTablessControl.Name = "callsTablessControl";
			this.callsTablessControl.SelectedIndex = 0;
			this.callsTablessControl.Size = new System.Drawing.Size(305, 56);
			this.callsTablessControl.TabIndex = 6;
			this.callsTablessControl.SizeChanged += new System.EventHandler(this.callsTablessControl_SizeChanged);
			// 
			// hasCallsTabPage
			// 
			this.hasCallsTabPage.Controls.Add(this.tableLayoutPanel3);
			this.hasCallsTabPage.Location = new System.Drawing.Point(4, 22);
			this.hasCallsTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.hasCallsTabPage.Name = "hasCallsTabPage";
			this.hasCallsTabPage.Size = new System.Drawing.Size(297, 30);
			this.hasCallsTabPage.TabIndex = 0;
			this.hasCallsTabPage.Text = "tabPage1";
			this.hasCallsTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 3;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.Controls.Add(this.callPreviewControlFragment2, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.nextCallPictureBox, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.prevCallPictureBox, 0, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(297, 30);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// callPreviewControlFragment2
			// 
			this.callPreviewControlFragment2.BackColor = System.Drawing.Color.White;
			this.callPreviewControlFragment2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.callPreviewControlFragment2.IncomingImage = null;
			this.callPreviewControlFragment2.Location = new System.Drawing.Point(16, 0);
			this.callPreviewControlFragment2.Margin = new System.Windows.Forms.Padding(0);
			this.callPreviewControlFragment2.Name = "callPreviewControlFragment2";
			this.callPreviewControlFragment2.OutgoingImage = null;
			this.callPreviewControlFragment2.Size = new System.Drawing.Size(265, 30);
			this.callPreviewControlFragment2.TabIndex = 0;
			// 
			// nextCallPictureBox
			// 
			this.nextCallPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.nextCallPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextCallPictureBox.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder16;
			this.nextCallPictureBox.Location = new System.Drawing.Point(281, 7);
			this.nextCallPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.nextCallPictureBox.Name = "nextCallPictureBox";
			this.nextCallPictureBox.Size = new System.Drawing.Size(16, 16);
			this.nextCallPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.nextCallPictureBox.TabIndex = 5;
			this.nextCallPictureBox.TabStop = false;
			this.nextCallPictureBox.Click += new System.EventHandler(this.nextCallPictureBox_Click);
			// 
			// prevCallPictureBox
			// 
			this.prevCallPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.prevCallPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prevCallPictureBox.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder16;
			this.prevCallPictureBox.Location = new System.Drawing.Point(0, 7);
			this.prevCallPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.prevCallPictureBox.Name = "prevCallPictureBox";
			this.prevCallPictureBox.Size = new System.Drawing.Size(16, 16);
			this.prevCallPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.prevCallPictureBox.TabIndex = 4;
			this.prevCallPictureBox.TabStop = false;
			this.prevCallPictureBox.Click += new System.EventHandler(this.prevCallPictureBox_Click);
			// 
			// noCallsTabPage
			// 
			this.noCallsTabPage.Controls.Add(this.label1);
			this.noCallsTabPage.Location = new System.Drawing.Point(4, 22);
			this.noCallsTabPage.Name = "noCallsTabPage";
			this.noCallsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.noCallsTabPage.Size = new System.Drawing.Size(297, 30);
			this.noCallsTabPage.TabIndex = 1;
			this.noCallsTabPage.Text = "tabPage2";
			this.noCallsTabPage.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.Navy;
			this.label1.Location = new System.Drawing.Point(6, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "(No call)";
			// 
			// controlTableLayoutPanel
			// 
			this.controlTableLayoutPanel.ColumnCount = 1;
			this.controlTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.controlTableLayoutPanel.Controls.Add(this.dockPictureBox, 0, 1);
			this.controlTableLayoutPanel.Controls.Add(this.closePictureBox, 0, 0);
			this.controlTableLayoutPanel.Controls.Add(this.gripPanel, 0, 2);
			this.controlTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.controlTableLayoutPanel.Location = new System.Drawing.Point(857, 0);
			this.controlTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.controlTableLayoutPanel.Name = "controlTableLayoutPanel";
			this.controlTableLayoutPanel.RowCount = 3;
			this.controlTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.controlTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.controlTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.controlTableLayoutPanel.Size = new System.Drawing.Size(16, 238);
			this.controlTableLayoutPanel.TabIndex = 7;
			// 
			// dockPictureBox
			// 
			this.dockPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.dockPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.dockPictureBox.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder16;
			this.dockPictureBox.Location = new System.Drawing.Point(0, 16);
			this.dockPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.dockPictureBox.Name = "dockPictureBox";
			this.dockPictureBox.Size = new System.Drawing.Size(16, 16);
			this.dockPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.dockPictureBox.TabIndex = 1;
			this.dockPictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.dockPictureBox, "Dock");
			this.dockPictureBox.Click += new System.EventHandler(this.dockPictureBox_Click);
			// 
			// closePictureBox
			// 
			this.closePictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.closePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closePictureBox.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder16;
			this.closePictureBox.Location = new System.Drawing.Point(0, 0);
			this.closePictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.closePictureBox.Name = "closePictureBox";
			this.closePictureBox.Size = new System.Drawing.Size(16, 16);
			this.closePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.closePictureBox.TabIndex = 0;
			this.closePictureBox.TabStop = false;
			this.toolTip1.SetToolTip(this.closePictureBox, "Close");
			this.closePictureBox.Click += new System.EventHandler(this.closePictureBox_Click);
			// 
			// acdQueueListFragment1
			// 
			this.acdQueueListFragment1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.acdQueueListFragment1.CallCenters = null;
			this.acdQueueListFragment1.Location = new System.Drawing.Point(0, 56);
			this.acdQueueListFragment1.Name = "acdQueueListFragment1";
			this.acdQueueListFragment1.OutgoingNumbers = null;
			this.acdQueueListFragment1.Size = new System.Drawing.Size(857, 35);
			this.acdQueueListFragment1.TabIndex = 5;
			this.acdQueueListFragment1.Visible = false;
			this.acdQueueListFragment1.Load += new System.EventHandler(this.acdQueueListFragment1_Load);
			this.acdQueueListFragment1.SizeChanged += new System.EventHandler(this.acdQueueListFragment1_SizeChanged);
			// 
			// resizableFormComponent1
			// 
			this.resizableFormComponent1.Grip = IXRIRIX.Common.Windows.Components.ResizableFormComponent.GripLocation.Bottom;
			this.resizableFormComponent1.GripSize = 5;
			this.resizableFormComponent1.Owner = this;
			// 
			// appBarComponent1
			// 
			this.appBarComponent1.Owner = this;
			// 
			// workingAreaWatcher1
			// 
			this.workingAreaWatcher1.WorkingAreaChanged += new System.EventHandler(this.workingAreaWatcher1_WorkingAreaChanged);
			// 
			// ToolbarFormView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(875, 240);
			this.Controls.Add(this.panel1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "ToolbarFormView";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Load += new System.EventHandler(this.ToolbarFormView_Load);
			this.Shown += new System.EventHandler(this.ToolbarFormView_Shown);
			this.ResizeEnd += new System.EventHandler(this.ToolbarFormView_ResizeEnd);
			this.SizeChanged += new System.EventHandler(this.ToolbarFormView_SizeChanged);
			this.panel1.ResumeLayout(false);
			this.rootPanel.ResumeLayout(false);
			this.callsTablessControl.ResumeLayout(false);
			this.hasCallsTabPage.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nextCallPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prevCallPictureBox)).EndInit();
			this.noCallsTabPage.ResumeLayout(false);
			this.noCallsTabPage.PerformLayout();
			this.controlTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dockPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
