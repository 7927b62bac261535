using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using UCClient;
using UCClientUI;

namespace Operator
{
	[DesignerGenerated()]
	public partial class frmPhone : Form
	{
		private IContainer components;
		private CallHistory3 _CallHistory1;
		private Contacts3 _Contacts1;
		private MessageHistory3 _MessageHistory1;
		private TabPage _TabPage1;
		private TabPage _TabPage2;
		private TabPage _TabPage3;
		private TabPage _TabPage4;
		private TabPage _TabPage5;
		private SplitContainer _SplitMain;
		private PresenceView2 _PresenceView1;
		private CallDual _CallDual2;
		private CallDual _CallDual1;
		private CallPanel _CallPanel2;
		private CallPanel _CallPanel1;
		private KeyboardEntry _KeyboardEntry1;
		private Panel _pnlStatus;
		private Panel _pnlQueue;
		private Panel _pnlCall;
		private StateButton _stateForward;
		private StateButton _stateDND;
		private StateButton _stateMessage;
		private Label _CallHighlight1;
		private Label _CallHighlight2;
		private AutoView _AutoView1;
		private Panel _pnlKeys;
		private Panel _pnlTabs2;
		private Panel _pnlTabs;
		private ctlTabs _Tabs;
		private BaseFormCaptionLabel _bfLine;
		private Panel _pnlBottom;


		private FormWindowState m_LastRestore;
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
					components.Dispose();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		// Required by the Windows Form Designer
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPhone));
			this.pnlCall = new System.Windows.Forms.Panel();
			this.CallDual1 = new UCClientUI.CallDual();
			this.CallDual2 = new UCClientUI.CallDual();
			this.CallHighlight1 = new System.Windows.Forms.Label();
			this.CallHighlight2 = new System.Windows.Forms.Label();
			this.pnlKeys = new System.Windows.Forms.Panel();
			this.KeyboardEntry1 = new UCClientUI.KeyboardEntry();
			this.SplitMain = new System.Windows.Forms.SplitContainer();
			this.pnlQueue = new System.Windows.Forms.Panel();
			this.CallPanel2 = new UCClientUI.CallPanel();
			this.CallPanel1 = new UCClientUI.CallPanel();
			this.pnlStatus = new System.Windows.Forms.Panel();
			this.stateMessage = new UCClientUI.StateButton();
			this.stateForward = new UCClientUI.StateButton();
			this.stateDND = new UCClientUI.StateButton();
			this.Tabs = new Operator.ctlTabs();
			this.TabPage1 = new System.Windows.Forms.TabPage();
			this.TabPage2 = new System.Windows.Forms.TabPage();
			this.TabPage3 = new System.Windows.Forms.TabPage();
			this.TabPage4 = new System.Windows.Forms.TabPage();
			this.TabPage5 = new System.Windows.Forms.TabPage();
			this.pnlTabs = new System.Windows.Forms.Panel();
			this.pnlTabs2 = new System.Windows.Forms.Panel();
			this.AutoView1 = new Operator.AutoView();
			this.CallHistory1 = new UCClientUI.CallHistory3();
			this.PresenceView1 = new UCClientUI.PresenceView2();
			this.Contacts1 = new UCClientUI.Contacts3();
			this.MessageHistory1 = new UCClientUI.MessageHistory3();
			this.bfLine = new UCClientUI.BaseFormCaptionLabel();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.pnlCall.SuspendLayout();
			this.pnlKeys.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitMain)).BeginInit();
			this.SplitMain.Panel1.SuspendLayout();
			this.SplitMain.Panel2.SuspendLayout();
			this.SplitMain.SuspendLayout();
			this.pnlQueue.SuspendLayout();
			this.pnlStatus.SuspendLayout();
			this.Tabs.SuspendLayout();
			this.pnlTabs.SuspendLayout();
			this.pnlTabs2.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlCall
			// 
			this.pnlCall.BackColor = System.Drawing.Color.Transparent;
			this.pnlCall.Controls.Add(this.CallDual1);
			this.pnlCall.Controls.Add(this.CallDual2);
			this.pnlCall.Controls.Add(this.CallHighlight1);
			this.pnlCall.Controls.Add(this.CallHighlight2);
			this.pnlCall.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlCall.Location = new System.Drawing.Point(0, 0);
			this.pnlCall.Name = "pnlCall";
			this.pnlCall.Size = new System.Drawing.Size(451, 183);
			this.pnlCall.TabIndex = 15;
			// 
			// CallDual1
			// 
			this.CallDual1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.CallDual1.BackColor = System.Drawing.Color.Transparent;
			this.CallDual1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.CallDual1.Location = new System.Drawing.Point(6, 6);
			this.CallDual1.Name = "CallDual1";
			this.CallDual1.Size = new System.Drawing.Size(213, 171);
			this.CallDual1.TabIndex = 9;
			// 
			// CallDual2
			// 
			this.CallDual2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.CallDual2.BackColor = System.Drawing.Color.Transparent;
			this.CallDual2.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.CallDual2.Location = new System.Drawing.Point(228, 6);
			this.CallDual2.Name = "CallDual2";
			this.CallDual2.Size = new System.Drawing.Size(213, 171);
			this.CallDual2.TabIndex = 10;
			// 
			// CallHighlight1
			// 
			this.CallHighlight1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.CallHighlight1.BackColor = System.Drawing.Color.Transparent;
			this.CallHighlight1.Location = new System.Drawing.Point(0, 0);
			this.CallHighlight1.Name = "CallHighlight1";
			this.CallHighlight1.Size = new System.Drawing.Size(225, 183);
			this.CallHighlight1.TabIndex = 11;
			this.CallHighlight1.Visible = false;
			// 
			// CallHighlight2
			// 
			this.CallHighlight2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.CallHighlight2.BackColor = System.Drawing.Color.Transparent;
			this.CallHighlight2.Location = new System.Drawing.Point(222, 0);
			this.CallHighlight2.Name = "CallHighlight2";
			this.CallHighlight2.Size = new System.Drawing.Size(225, 183);
			this.CallHighlight2.TabIndex = 12;
			this.CallHighlight2.Visible = false;
			// 
			// pnlKeys
			// 
			this.pnlKeys.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.pnlKeys.Controls.Add(this.KeyboardEntry1);
			this.pnlKeys.Location = new System.Drawing.Point(455, 6);
			this.pnlKeys.Name = "pnlKeys";
			this.pnlKeys.Size = new System.Drawing.Size(371, 171);
			this.pnlKeys.TabIndex = 16;
			// 
			// KeyboardEntry1
			// 
			this.KeyboardEntry1.BackColor = System.Drawing.Color.White;
			this.KeyboardEntry1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.KeyboardEntry1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.KeyboardEntry1.Location = new System.Drawing.Point(0, 0);
			this.KeyboardEntry1.Name = "KeyboardEntry1";
			this.KeyboardEntry1.Size = new System.Drawing.Size(371, 171);
			this.KeyboardEntry1.TabIndex = 10;
			this.KeyboardEntry1.TabStop = false;
			// 
			// SplitMain
			// 
			this.SplitMain.BackColor = System.Drawing.Color.Transparent;
			this.SplitMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.SplitMain.Location = new System.Drawing.Point(0, 1);
			this.SplitMain.Margin = new System.Windows.Forms.Padding(0);
			this.SplitMain.Name = "SplitMain";
			// 
			// SplitMain.Panel1
			// 
			this.SplitMain.Panel1.Controls.Add(this.pnlQueue);
			this.SplitMain.Panel1.Controls.Add(this.pnlStatus);
			// 
			// SplitMain.Panel2
			// 
			this.SplitMain.Panel2.BackColor = System.Drawing.Color.Transparent;
			this.SplitMain.Panel2.Controls.Add(this.Tabs);
			this.SplitMain.Panel2.Controls.Add(this.pnlTabs);
			this.SplitMain.Size = new System.Drawing.Size(830, 309);
			this.SplitMain.SplitterDistance = 448;
			this.SplitMain.SplitterWidth = 6;
			this.SplitMain.TabIndex = 10;
			// 
			// pnlQueue
			// 
			this.pnlQueue.BackColor = System.Drawing.Color.Transparent;
			this.pnlQueue.Controls.Add(this.CallPanel2);
			this.pnlQueue.Controls.Add(this.CallPanel1);
			this.pnlQueue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlQueue.Location = new System.Drawing.Point(0, 46);
			this.pnlQueue.Name = "pnlQueue";
			this.pnlQueue.Size = new System.Drawing.Size(448, 263);
			this.pnlQueue.TabIndex = 13;
			// 
			// CallPanel2
			// 
			this.CallPanel2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.CallPanel2.AutoScroll = true;
			this.CallPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
			this.CallPanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.CallPanel2.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.CallPanel2.HeaderText = "<-- Call     ";
			this.CallPanel2.Location = new System.Drawing.Point(228, 6);
			this.CallPanel2.Name = "CallPanel2";
			this.CallPanel2.Size = new System.Drawing.Size(213, 257);
			this.CallPanel2.TabIndex = 12;
			// 
			// CallPanel1
			// 
			this.CallPanel1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.CallPanel1.AutoScroll = true;
			this.CallPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
			this.CallPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.CallPanel1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.CallPanel1.HeaderText = "<-- Call     ";
			this.CallPanel1.Location = new System.Drawing.Point(6, 6);
			this.CallPanel1.Name = "CallPanel1";
			this.CallPanel1.Size = new System.Drawing.Size(213, 257);
			this.CallPanel1.TabIndex = 11;
			// 
			// pnlStatus
			// 
			this.pnlStatus.Controls.Add(this.stateMessage);
			this.pnlStatus.Controls.Add(this.stateForward);
			this.pnlStatus.Controls.Add(this.stateDND);
			this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlStatus.Location = new System.Drawing.Point(0, 0);
			this.pnlStatus.Name = "pnlStatus";
			this.pnlStatus.Size = new System.Drawing.Size(448, 46);
			this.pnlStatus.TabIndex = 14;
			// 
			// stateMessage
			// 
			this.stateMessage.BackColor = System.Drawing.Color.LightBlue;
			this.stateMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stateMessage.BackgroundImage")));
			this.stateMessage.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.stateMessage.Location = new System.Drawing.Point(293, 7);
			this.stateMessage.Name = "stateMessage";
			this.stateMessage.Size = new System.Drawing.Size(143, 33);
			this.stateMessage.TabIndex = 13;
			// 
			// stateForward
			// 
			this.stateForward.BackColor = System.Drawing.Color.LightBlue;
			this.stateForward.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stateForward.BackgroundImage")));
			this.stateForward.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.stateForward.Location = new System.Drawing.Point(146, 7);
			this.stateForward.Name = "stateForward";
			this.stateForward.Size = new System.Drawing.Size(143, 33);
			this.stateForward.TabIndex = 12;
			// 
			// stateDND
			// 
			this.stateDND.BackColor = System.Drawing.Color.LightBlue;
			this.stateDND.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stateDND.BackgroundImage")));
			this.stateDND.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.stateDND.Location = new System.Drawing.Point(0, 7);
			this.stateDND.Name = "stateDND";
			this.stateDND.Size = new System.Drawing.Size(143, 33);
			this.stateDND.TabIndex = 11;
			// 
			// Tabs
			// 
			this.Tabs.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.Tabs.Controls.Add(this.TabPage1);
			this.Tabs.Controls.Add(this.TabPage2);
			this.Tabs.Controls.Add(this.TabPage3);
			this.Tabs.Controls.Add(this.TabPage4);
			this.Tabs.Controls.Add(this.TabPage5);
			this.Tabs.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.Tabs.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Tabs.ItemSize = new System.Drawing.Size(100, 25);
			this.Tabs.Location = new System.Drawing.Point(-2, 4);
			this.Tabs.Margin = new System.Windows.Forms.Padding(0);
			this.Tabs.Name = "Tabs";
			this.Tabs.Padding = new System.Drawing.Point(0, 0);
			this.Tabs.SelectedIndex = 0;
			this.Tabs.Size = new System.Drawing.Size(364, 28);
			this.Tabs.TabIndex = 9;
			// 
			// TabPage1
			// 
			this.TabPage1.BackColor = System.Drawing.Color.White;
			this.TabPage1.Location = new System.Drawing.Point(4, 29);
			this.TabPage1.Margin = new System.Windows.Forms.Padding(0);
			this.TabPage1.Name = "TabPage1";
			this.TabPage1.Size = new System.Drawing.Size(356, 0);
			this.TabPage1.TabIndex = 0;
			this.TabPage1.Text = "Auto";
			// 
			// TabPage2
			// 
			this.TabPage2.Location = new System.Drawing.Point(4, 29);
			this.TabPage2.Margin = new System.Windows.Forms.Padding(0);
			this.TabPage2.Name = "TabPage2";
			this.TabPage2.Size = new System.Drawing.Size(356, 0);
			this.TabPage2.TabIndex = 1;
			this.TabPage2.Text = "Presence";
			this.TabPage2.UseVisualStyleBackColor = true;
			// 
			// TabPage3
			// 
			this.TabPage3.Location = new System.Drawing.Point(4, 29);
			this.TabPage3.Margin = new System.Windows.Forms.Padding(0);
			this.TabPage3.Name = "TabPage3";
			this.TabPage3.Size = new System.Drawing.Size(356, 0);
			this.TabPage3.TabIndex = 2;
			this.TabPage3.Text = "Address Book";
			this.TabPage3.UseVisualStyleBackColor = true;
			// 
			// TabPage4
			// 
			this.TabPage4.Location = new System.Drawing.Point(4, 29);
			this.TabPage4.Margin = new System.Windows.Forms.Padding(0);
			this.TabPage4.Name = "TabPage4";
			this.TabPage4.Size = new System.Drawing.Size(356, 0);
			this.TabPage4.TabIndex = 3;
			this.TabPage4.Text = "Call History";
			this.TabPage4.UseVisualStyleBackColor = true;
			// 
			// TabPage5
			// 
			this.TabPage5.Location = new System.Drawing.Point(4, 29);
			this.TabPage5.Margin = new System.Windows.Forms.Padding(0);
			this.TabPage5.Name = "TabPage5";
			this.TabPage5.Size = new System.Drawing.Size(356, 0);
			this.TabPage5.TabIndex = 4;
			this.TabPage5.Text = "Messages";
			this.TabPage5.UseVisualStyleBackColor = true;
			// 
			// pnlTabs
			// 
			this.pnlTabs.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.pnlTabs.BackColor = System.Drawing.Color.Transparent;
			this.pnlTabs.Controls.Add(this.pnlTabs2);
			this.pnlTabs.Location = new System.Drawing.Point(0, 31);
			this.pnlTabs.Name = "pnlTabs";
			this.pnlTabs.Size = new System.Drawing.Size(362, 277);
			this.pnlTabs.TabIndex = 11;
			// 
			// pnlTabs2
			// 
			this.pnlTabs2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.pnlTabs2.BackColor = System.Drawing.Color.Transparent;
			this.pnlTabs2.Controls.Add(this.AutoView1);
			this.pnlTabs2.Controls.Add(this.CallHistory1);
			this.pnlTabs2.Controls.Add(this.PresenceView1);
			this.pnlTabs2.Controls.Add(this.Contacts1);
			this.pnlTabs2.Controls.Add(this.MessageHistory1);
			this.pnlTabs2.Location = new System.Drawing.Point(1, 1);
			this.pnlTabs2.Name = "pnlTabs2";
			this.pnlTabs2.Size = new System.Drawing.Size(358, 275);
			this.pnlTabs2.TabIndex = 10;
			// 
			// AutoView1
			// 
			this.AutoView1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.AutoView1.BackColor = System.Drawing.Color.White;
			this.AutoView1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.AutoView1.Location = new System.Drawing.Point(-1, -1);
			this.AutoView1.Name = "AutoView1";
			this.AutoView1.Size = new System.Drawing.Size(360, 277);
			this.AutoView1.TabIndex = 0;
			// 
			// CallHistory1
			// 
			this.CallHistory1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.CallHistory1.BackColor = System.Drawing.Color.Transparent;
			var dbFilter1 = new dbFilter();
			((dbPacket)dbFilter1).Data = new byte[] {  };
			((dbPacket)dbFilter1).InnerText = "";
			((dbPacket)dbFilter1).ToStringName = "";
			this.CallHistory1.Filter = dbFilter1;
			this.CallHistory1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.CallHistory1.Location = new System.Drawing.Point(-1, -1);
			this.CallHistory1.m_Device = null;
			this.CallHistory1.m_Grid = null;
			this.CallHistory1.Name = "CallHistory1";
			this.CallHistory1.NavigationVisible = true;
			this.CallHistory1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.CallHistory1.Size = new System.Drawing.Size(360, 277);
			this.CallHistory1.TabIndex = 4;
			// 
			// PresenceView1
			// 
			this.PresenceView1.AllowDrop = true;
			this.PresenceView1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.PresenceView1.BackColor = System.Drawing.Color.White;
			this.PresenceView1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.PresenceView1.Location = new System.Drawing.Point(0, 0);
			this.PresenceView1.Name = "PresenceView1";
			this.PresenceView1.Size = new System.Drawing.Size(359, 277);
			this.PresenceView1.TabIndex = 2;
			this.PresenceView1.TileWidth = 60;
			this.PresenceView1.ToolbarVisible = true;
			// 
			// Contacts1
			// 
			this.Contacts1.AllowDrop = true;
			this.Contacts1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.Contacts1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Contacts1.Location = new System.Drawing.Point(-1, -1);
			this.Contacts1.Name = "Contacts1";
			this.Contacts1.ShowAdd = false;
			this.Contacts1.Size = new System.Drawing.Size(360, 277);
			this.Contacts1.TabIndex = 6;
			// 
			// MessageHistory1
			// 
			this.MessageHistory1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.MessageHistory1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.MessageHistory1.Location = new System.Drawing.Point(-1, -1);
			this.MessageHistory1.Name = "MessageHistory1";
			this.MessageHistory1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.MessageHistory1.SearchVisible = false;
			this.MessageHistory1.SingleToolbar = false;
			this.MessageHistory1.Size = new System.Drawing.Size(360, 277);
			this.MessageHistory1.TabIndex = 7;
			// 
			// bfLine
			// 
			this.bfLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(131)))), ((int)(((byte)(215)))));
			this.bfLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.bfLine.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.bfLine.Location = new System.Drawing.Point(0, 0);
			this.bfLine.Name = "bfLine";
			this.bfLine.Size = new System.Drawing.Size(830, 1);
			this.bfLine.TabIndex = 17;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.pnlKeys);
			this.pnlBottom.Controls.Add(this.pnlCall);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 310);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(830, 183);
			this.pnlBottom.TabIndex = 13;
			// 
			// frmPhone
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(830, 493);
			this.Controls.Add(this.SplitMain);
			this.Controls.Add(this.bfLine);
			this.Controls.Add(this.pnlBottom);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(750, 530);
			this.Name = "frmPhone";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.pnlCall.ResumeLayout(false);
			this.pnlKeys.ResumeLayout(false);
			this.SplitMain.Panel1.ResumeLayout(false);
			this.SplitMain.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitMain)).EndInit();
			this.SplitMain.ResumeLayout(false);
			this.pnlQueue.ResumeLayout(false);
			this.pnlStatus.ResumeLayout(false);
			this.Tabs.ResumeLayout(false);
			this.pnlTabs.ResumeLayout(false);
			this.pnlTabs2.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		internal virtual CallHistory3 CallHistory1
		{
			get
			{
				return this._CallHistory1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._CallHistory1 = value;
			}
		}

		internal virtual Contacts3 Contacts1
		{
			get
			{
				return this._Contacts1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Contacts1 = value;
			}
		}


		internal virtual MessageHistory3 MessageHistory1
		{
			get
			{
				return this._MessageHistory1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				MessageHistory3.DoActionEventHandler value1 = new MessageHistory3.DoActionEventHandler(this.MessageHistory1_DoAction);

				if (this._MessageHistory1 != null)
				{
					this._MessageHistory1.DoAction -= value1;
				}
				this._MessageHistory1 = value;

				if (this._MessageHistory1 != null)
				{
					this._MessageHistory1.DoAction += value1;
				}
			}
		}

		internal virtual TabPage TabPage1
		{
			get
			{
				return this._TabPage1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._TabPage1 = value;
			}
		}

		internal virtual TabPage TabPage2
		{
			get
			{
				return this._TabPage2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._TabPage2 = value;
			}
		}

		internal virtual TabPage TabPage3
		{
			get
			{
				return this._TabPage3;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._TabPage3 = value;
			}
		}

		internal virtual TabPage TabPage4
		{
			get
			{
				return this._TabPage4;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._TabPage4 = value;
			}
		}

		internal virtual TabPage TabPage5
		{
			get
			{
				return this._TabPage5;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._TabPage5 = value;
			}
		}

		internal virtual SplitContainer SplitMain
		{
			get
			{
				return this._SplitMain;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyEventHandler value1 = new KeyEventHandler(this.frmPhone_KeyDown);
				SplitterEventHandler value2 = new SplitterEventHandler(this.SplitMain_SplitterMoved);

				if (this._SplitMain != null)
				{
					this._SplitMain.KeyDown -= value1;
					this._SplitMain.SplitterMoved -= value2;
				}
				this._SplitMain = value;

				if (this._SplitMain != null)
				{
					this._SplitMain.KeyDown += value1;
					this._SplitMain.SplitterMoved += value2;
				}
			}
		}

		internal virtual PresenceView2 PresenceView1
		{
			get
			{
				return this._PresenceView1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PresenceView2.DoActionEventHandler value1 = new PresenceView2.DoActionEventHandler(this.PresenceView1_DoAction);

				if (this._PresenceView1 != null)
				{
					this._PresenceView1.DoAction -= value1;
				}
				this._PresenceView1 = value;

				if (this._PresenceView1 != null)
				{
					this._PresenceView1.DoAction += value1;
				}
			}
		}

		internal virtual CallDual CallDual2
		{
			get
			{
				return this._CallDual2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				CallDual.ActivateEventHandler value1 = new CallDual.ActivateEventHandler(this.CallDual_Activate);
				CallDual.ConnectionClickEventHandler value2 = new CallDual.ConnectionClickEventHandler(this.Call_ItemClick);

				if (this._CallDual2 != null)
				{
					this._CallDual2.Activate -= value1;
					this._CallDual2.ConnectionClick -= value2;
				}
				this._CallDual2 = value;

				if (this._CallDual2 != null)
				{
					this._CallDual2.Activate += value1;
					this._CallDual2.ConnectionClick += value2;
				}
			}
		}

		internal virtual CallDual CallDual1
		{
			get
			{
				return this._CallDual1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				CallDual.ActivateEventHandler value1 = new CallDual.ActivateEventHandler(this.CallDual_Activate);
				CallDual.ContactChangeEventHandler value2 = new CallDual.ContactChangeEventHandler(this.CallDual1_ContactChange);
				CallDual.ConnectionClickEventHandler value3 = new CallDual.ConnectionClickEventHandler(this.Call_ItemClick);

				if (this._CallDual1 != null)
				{
					this._CallDual1.Activate -= value1;
					this._CallDual1.ContactChange -= value2;
					this._CallDual1.ConnectionClick -= value3;
				}
				this._CallDual1 = value;

				if (this._CallDual1 != null)
				{
					this._CallDual1.Activate += value1;
					this._CallDual1.ContactChange += value2;
					this._CallDual1.ConnectionClick += value3;
				}
			}
		}

		internal virtual CallPanel CallPanel2
		{
			get
			{
				return this._CallPanel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyEventHandler value1 = new KeyEventHandler(this.frmPhone_KeyDown);
				CallPanel.ConnectionClickEventHandler value2 = new CallPanel.ConnectionClickEventHandler(this.Call_ItemClick);

				if (this._CallPanel2 != null)
				{
					this._CallPanel2.KeyDown -= value1;
					this._CallPanel2.ConnectionClick -= value2;
				}
				this._CallPanel2 = value;

				if (this._CallPanel2 != null)
				{
					this._CallPanel2.KeyDown += value1;
					this._CallPanel2.ConnectionClick += value2;
				}
			}
		}

		internal virtual CallPanel CallPanel1
		{
			get
			{
				return this._CallPanel1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyEventHandler value1 = new KeyEventHandler(this.frmPhone_KeyDown);
				CallPanel.ConnectionClickEventHandler value2 = new CallPanel.ConnectionClickEventHandler(this.Call_ItemClick);

				if (this._CallPanel1 != null)
				{
					this._CallPanel1.KeyDown -= value1;
					this._CallPanel1.ConnectionClick -= value2;
				}
				this._CallPanel1 = value;

				if (this._CallPanel1 != null)
				{
					this._CallPanel1.KeyDown += value1;
					this._CallPanel1.ConnectionClick += value2;
				}
			}
		}

		internal virtual KeyboardEntry KeyboardEntry1
		{
			get
			{
				return this._KeyboardEntry1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyboardEntry.DoActionEventHandler value1 = new KeyboardEntry.DoActionEventHandler(this.KeyboardEntry1_DoAction);
				KeyboardEntry.TextChangedDelayEventHandler value2 = new KeyboardEntry.TextChangedDelayEventHandler(this.KeyboardEntry1_TextChangedDelay);

				if (this._KeyboardEntry1 != null)
				{
					this._KeyboardEntry1.DoAction -= value1;
					this._KeyboardEntry1.TextChangedDelay -= value2;
				}
				this._KeyboardEntry1 = value;

				if (this._KeyboardEntry1 != null)
				{
					this._KeyboardEntry1.DoAction += value1;
					this._KeyboardEntry1.TextChangedDelay += value2;
				}
			}
		}

		internal virtual Panel pnlStatus
		{
			get
			{
				return this._pnlStatus;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value1 = new EventHandler(this.pnlStatus_Resize);

				if (this._pnlStatus != null)
				{
					this._pnlStatus.Resize -= value1;
				}
				this._pnlStatus = value;

				if (this._pnlStatus != null)
				{
					this._pnlStatus.Resize += value1;
				}
			}
		}

		internal virtual Panel pnlQueue
		{
			get
			{
				return this._pnlQueue;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._pnlQueue = value;
			}
		}

		internal virtual Panel pnlCall
		{
			get
			{
				return this._pnlCall;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value1 = new EventHandler(this.pnlCall_Resize);

				if (this._pnlCall != null)
				{
					this._pnlCall.Resize -= value1;
				}
				this._pnlCall = value;

				if (this._pnlCall != null)
				{
					this._pnlCall.Resize += value1;
				}
			}
		}

		internal virtual StateButton stateForward
		{
			get
			{
				return this._stateForward;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._stateForward = value;
			}
		}

		internal virtual StateButton stateDND
		{
			get
			{
				return this._stateDND;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._stateDND = value;
			}
		}


		internal virtual StateButton stateMessage
		{
			get
			{
				return this._stateMessage;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._stateMessage = value;
			}
		}

		internal virtual Label CallHighlight1
		{
			get
			{
				return this._CallHighlight1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PaintEventHandler value1 = new PaintEventHandler(this.CallHighlight_Paint);

				if (this._CallHighlight1 != null)
				{
					this._CallHighlight1.Paint -= value1;
				}
				this._CallHighlight1 = value;

				if (this._CallHighlight1 != null)
				{
					this._CallHighlight1.Paint += value1;
				}
			}
		}

		internal virtual Label CallHighlight2
		{
			get
			{
				return this._CallHighlight2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PaintEventHandler value1 = new PaintEventHandler(this.CallHighlight_Paint);

				if (this._CallHighlight2 != null)
				{
					this._CallHighlight2.Paint -= value1;
				}
				this._CallHighlight2 = value;

				if (this._CallHighlight2 != null)
				{
					this._CallHighlight2.Paint += value1;
				}
			}
		}

		internal virtual AutoView AutoView1
		{
			get
			{
				return this._AutoView1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._AutoView1 = value;
			}
		}

		internal virtual Panel pnlKeys
		{
			get
			{
				return this._pnlKeys;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._pnlKeys = value;
			}
		}

		internal virtual Panel pnlTabs2
		{
			get
			{
				return this._pnlTabs2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._pnlTabs2 = value;
			}
		}

		internal virtual Panel pnlTabs
		{
			get
			{
				return this._pnlTabs;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PaintEventHandler value1 = new PaintEventHandler(this.pnlTabs_Paint);

				if (this._pnlTabs != null)
				{
					this._pnlTabs.Paint -= value1;
				}
				this._pnlTabs = value;

				if (this._pnlTabs != null)
				{
					this._pnlTabs.Paint += value1;
				}
			}
		}

		public virtual ctlTabs Tabs
		{
			get
			{
				return this._Tabs;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value1 = new EventHandler(this.Tabs_SelectedIndexChanged);

				if (this._Tabs != null)
				{
					this._Tabs.SelectedIndexChanged -= value1;
				}
				this._Tabs = value;

				if (this._Tabs != null)
				{
					this._Tabs.SelectedIndexChanged += value1;
				}
			}
		}

		private BaseFormCaptionLabel bfLine
		{
			get
			{
				return this._bfLine;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._bfLine = value;
			}
		}
		internal virtual Panel pnlBottom
		{
			get
			{
				return this._pnlBottom;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._pnlBottom = value;
			}
		}
	}
}
