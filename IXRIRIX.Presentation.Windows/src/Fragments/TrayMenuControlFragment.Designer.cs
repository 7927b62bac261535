namespace IXRIRIX.Presentation.Windows.Fragments
{
	partial class TrayMenuControlFragment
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
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tabControl1 = new IXRIRIX.Common.Windows.Controls.TablessControl();
			this.homeTabPage = new System.Windows.Forms.TabPage();
			this.homeMenuControlFragment1 = new HomeMenuControlFragment();
			this.helpTabPage = new System.Windows.Forms.TabPage();
			this.webBrowserNotToStealFocusPanel = new System.Windows.Forms.Panel();
			this.webBrowser = new WebBrowserEx();
			this.label2 = new System.Windows.Forms.Label();
			this.recentTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.showCallHistoryLabel = new System.Windows.Forms.LinkLabel();
			this.recentCallHistoryControlFragment = new CallHistoryControlFragment();
			this.recentCallsLabel = new System.Windows.Forms.Label();
			this.cpTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.availabilityControlFragment1 = new AvailabilityControlFragment();
			this.availLabel = new System.Windows.Forms.Label();
			this.exitTabPage = new System.Windows.Forms.TabPage();
			this.exitMenuControlFragment1 = new ExitMenuControlFragment();
			this.searchTabPage = new System.Windows.Forms.TabPage();
			this.dummyLoadingLabel = new System.Windows.Forms.Label();
			this.telSearchTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.searchResultsLabel = new System.Windows.Forms.Label();
			this.addressBookSearchQueryControlFragment = new AddressBookSearchControlFragment();
			this.devicesTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.preferedDeviceControlFragment1 = new PreferedDeviceControlFragment();
			this.devFeaturesLabel = new System.Windows.Forms.Label();
			this.acdTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.acdFeaturesLabel = new System.Windows.Forms.Label();
			this.acdFullControlFragment1 = new AcdFullControlFragment();
			this.panel1 = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.traySideMenu1 = new TraySideMenuControlFragment();
			this.searchControl1 = new IXRIRIX.Presentation.Windows.Controls.SearchControl();
			this.separatorControl1 = new IXRIRIX.Common.Windows.Controls.SeparatorControl();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.homeTabPage.SuspendLayout();
			this.helpTabPage.SuspendLayout();
			this.webBrowserNotToStealFocusPanel.SuspendLayout();
			this.recentTabPage.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.cpTabPage.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.exitTabPage.SuspendLayout();
			this.searchTabPage.SuspendLayout();
			this.telSearchTabPage.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.devicesTabPage.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.acdTabPage.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.tabControl1, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.traySideMenu1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.searchControl1, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.separatorControl1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(398, 548);
			this.tableLayoutPanel1.TabIndex = 7;
			this.tableLayoutPanel1.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPanel1_CellPaint);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.homeTabPage);
			this.tabControl1.Controls.Add(this.helpTabPage);
			this.tabControl1.Controls.Add(this.recentTabPage);
			this.tabControl1.Controls.Add(this.cpTabPage);
			this.tabControl1.Controls.Add(this.exitTabPage);
			this.tabControl1.Controls.Add(this.searchTabPage);
			this.tabControl1.Controls.Add(this.telSearchTabPage);
			this.tabControl1.Controls.Add(this.devicesTabPage);
			this.tabControl1.Controls.Add(this.acdTabPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(50, 91);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(0, 0);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(348, 419);
			this.tabControl1.TabIndex = 3;
			// 
			// homeTabPage
			// 
			this.homeTabPage.Controls.Add(this.homeMenuControlFragment1);
			this.homeTabPage.Location = new System.Drawing.Point(4, 40);
			this.homeTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.homeTabPage.Name = "homeTabPage";
			this.homeTabPage.Size = new System.Drawing.Size(340, 375);
			this.homeTabPage.TabIndex = 0;
			this.homeTabPage.Text = "Home";
			// 
			// homeMenuControlFragment1
			// 
			this.homeMenuControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.homeMenuControlFragment1.Location = new System.Drawing.Point(0, 0);
			this.homeMenuControlFragment1.Name = "homeMenuControlFragment1";
			this.homeMenuControlFragment1.Size = new System.Drawing.Size(340, 375);
			this.homeMenuControlFragment1.TabIndex = 0;
			// 
			// helpTabPage
			// 
			this.helpTabPage.Controls.Add(this.webBrowserNotToStealFocusPanel);
			this.helpTabPage.Location = new System.Drawing.Point(4, 40);
			this.helpTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.helpTabPage.Name = "helpTabPage";
			this.helpTabPage.Size = new System.Drawing.Size(340, 345);
			this.helpTabPage.TabIndex = 1;
			this.helpTabPage.Text = "Browser search";
			this.helpTabPage.UseVisualStyleBackColor = true;
			// 
			// webBrowserNotToStealFocusPanel
			// 
			this.webBrowserNotToStealFocusPanel.Controls.Add(this.webBrowser);
			this.webBrowserNotToStealFocusPanel.Controls.Add(this.label2);
			this.webBrowserNotToStealFocusPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserNotToStealFocusPanel.Location = new System.Drawing.Point(0, 0);
			this.webBrowserNotToStealFocusPanel.Name = "webBrowserNotToStealFocusPanel";
			this.webBrowserNotToStealFocusPanel.Size = new System.Drawing.Size(340, 345);
			this.webBrowserNotToStealFocusPanel.TabIndex = 2;
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Location = new System.Drawing.Point(0, 0);
			this.webBrowser.Margin = new System.Windows.Forms.Padding(0);
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.OpenNewWindowsInDefaultBrowser = true;
			this.webBrowser.Size = new System.Drawing.Size(340, 345);
			this.webBrowser.TabIndex = 1;
			this.webBrowser.Visible = false;
			this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
			this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(17, 17);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Loading...";
			// 
			// recentTabPage
			// 
			this.recentTabPage.Controls.Add(this.tableLayoutPanel2);
			this.recentTabPage.Location = new System.Drawing.Point(4, 40);
			this.recentTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.recentTabPage.Name = "recentTabPage";
			this.recentTabPage.Size = new System.Drawing.Size(340, 345);
			this.recentTabPage.TabIndex = 2;
			this.recentTabPage.Text = "Recent";
			this.recentTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.showCallHistoryLabel, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.recentCallHistoryControlFragment, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.recentCallsLabel, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(340, 345);
			this.tableLayoutPanel2.TabIndex = 1;
			// 
			// showCallHistoryLabel
			// 
			this.showCallHistoryLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(48)))), ((int)(((byte)(115)))));
			this.showCallHistoryLabel.AutoSize = true;
			this.showCallHistoryLabel.BackColor = System.Drawing.Color.Transparent;
			this.showCallHistoryLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.showCallHistoryLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.showCallHistoryLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(48)))), ((int)(((byte)(115)))));
			this.showCallHistoryLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.showCallHistoryLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(48)))), ((int)(((byte)(115)))));
			this.showCallHistoryLabel.Location = new System.Drawing.Point(0, 326);
			this.showCallHistoryLabel.Margin = new System.Windows.Forms.Padding(0);
			this.showCallHistoryLabel.Name = "showCallHistoryLabel";
			this.showCallHistoryLabel.Padding = new System.Windows.Forms.Padding(3);
			this.showCallHistoryLabel.Size = new System.Drawing.Size(340, 19);
			this.showCallHistoryLabel.TabIndex = 24;
			this.showCallHistoryLabel.TabStop = true;
			this.showCallHistoryLabel.Text = "Show call history";
			this.showCallHistoryLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.showCallHistoryLabel.UseMnemonic = false;
			this.showCallHistoryLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.showCallHistoryLabel_LinkClicked);
			// 
			// recentCallHistoryControlFragment
			// 
			this.recentCallHistoryControlFragment.Calls = null;
			this.recentCallHistoryControlFragment.DisplayGroups = false;
			this.recentCallHistoryControlFragment.Dock = System.Windows.Forms.DockStyle.Top;
			this.recentCallHistoryControlFragment.IsRecent = true;
			this.recentCallHistoryControlFragment.Location = new System.Drawing.Point(0, 19);
			this.recentCallHistoryControlFragment.Margin = new System.Windows.Forms.Padding(0);
			this.recentCallHistoryControlFragment.Name = "recentCallHistoryControlFragment";
			this.recentCallHistoryControlFragment.Size = new System.Drawing.Size(340, 281);
			this.recentCallHistoryControlFragment.TabIndex = 0;
			this.recentCallHistoryControlFragment.Load += new System.EventHandler(this.recentCallHistoryControlFragment_Load);
			// 
			// recentCallsLabel
			// 
			this.recentCallsLabel.AutoSize = true;
			this.recentCallsLabel.Location = new System.Drawing.Point(3, 0);
			this.recentCallsLabel.Name = "recentCallsLabel";
			this.recentCallsLabel.Padding = new System.Windows.Forms.Padding(3);
			this.recentCallsLabel.Size = new System.Drawing.Size(73, 19);
			this.recentCallsLabel.TabIndex = 1;
			this.recentCallsLabel.Text = "Recent Calls";
			// 
			// cpTabPage
			// 
			this.cpTabPage.Controls.Add(this.tableLayoutPanel3);
			this.cpTabPage.Location = new System.Drawing.Point(4, 40);
			this.cpTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.cpTabPage.Name = "cpTabPage";
			this.cpTabPage.Size = new System.Drawing.Size(340, 345);
			this.cpTabPage.TabIndex = 3;
			this.cpTabPage.Text = "Status";
			this.cpTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.availabilityControlFragment1, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.availLabel, 0, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(340, 345);
			this.tableLayoutPanel3.TabIndex = 1;
			// 
			// availabilityControlFragment1
			// 
			this.availabilityControlFragment1.BackColor = System.Drawing.Color.White;
			this.availabilityControlFragment1.CanChangeAvailability = true;
			this.availabilityControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.availabilityControlFragment1.IsChangeAvailabilityReady = false;
			this.availabilityControlFragment1.IsChangePhotoReady = false;
			this.availabilityControlFragment1.Location = new System.Drawing.Point(0, 13);
			this.availabilityControlFragment1.Margin = new System.Windows.Forms.Padding(0);
			this.availabilityControlFragment1.Name = "availabilityControlFragment1";
			this.availabilityControlFragment1.SelectedAvailability = null;
			this.availabilityControlFragment1.Size = new System.Drawing.Size(340, 332);
			this.availabilityControlFragment1.TabIndex = 0;
			this.availabilityControlFragment1.ActionPerformed += new System.EventHandler(this.availabilityControlFragment1_ActionPerformed);
			this.availabilityControlFragment1.AvailabilityChanged += new System.EventHandler<IXRIRIX.Presentation.EventArgs.AvailabilityEventArgs>(this.availabilityControlFragment1_AvailabilityChanged);
			// 
			// availLabel
			// 
			this.availLabel.AutoSize = true;
			this.availLabel.Location = new System.Drawing.Point(3, 0);
			this.availLabel.Name = "availLabel";
			this.availLabel.Size = new System.Drawing.Size(37, 13);
			this.availLabel.TabIndex = 1;
			this.availLabel.Text = "Status";
			// 
			// exitTabPage
			// 
			this.exitTabPage.Controls.Add(this.exitMenuControlFragment1);
			this.exitTabPage.Location = new System.Drawing.Point(4, 40);
			this.exitTabPage.Name = "exitTabPage";
			this.exitTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.exitTabPage.Size = new System.Drawing.Size(340, 345);
			this.exitTabPage.TabIndex = 4;
			this.exitTabPage.Text = "Exit";
			this.exitTabPage.UseVisualStyleBackColor = true;
			this.exitTabPage.Click += new System.EventHandler(this.tabPage1_Click);
			// 
			// exitMenuControlFragment1
			// 
			this.exitMenuControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.exitMenuControlFragment1.Location = new System.Drawing.Point(3, 3);
			this.exitMenuControlFragment1.Name = "exitMenuControlFragment1";
			this.exitMenuControlFragment1.Size = new System.Drawing.Size(334, 339);
			this.exitMenuControlFragment1.TabIndex = 0;
			// 
			// searchTabPage
			// 
			this.searchTabPage.Controls.Add(this.dummyLoadingLabel);
			this.searchTabPage.Location = new System.Drawing.Point(4, 40);
			this.searchTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.searchTabPage.Name = "searchTabPage";
			this.searchTabPage.Size = new System.Drawing.Size(340, 345);
			this.searchTabPage.TabIndex = 5;
			this.searchTabPage.Text = "Dummy search";
			this.searchTabPage.UseVisualStyleBackColor = true;
			// 
			// dummyLoadingLabel
			// 
			this.dummyLoadingLabel.AutoSize = true;
			this.dummyLoadingLabel.Location = new System.Drawing.Point(9, 9);
			this.dummyLoadingLabel.Name = "dummyLoadingLabel";
			this.dummyLoadingLabel.Size = new System.Drawing.Size(54, 13);
			this.dummyLoadingLabel.TabIndex = 1;
			this.dummyLoadingLabel.Text = "Loading...";
			// 
			// telSearchTabPage
			// 
			this.telSearchTabPage.Controls.Add(this.tableLayoutPanel4);
			this.telSearchTabPage.Location = new System.Drawing.Point(4, 40);
			this.telSearchTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.telSearchTabPage.Name = "telSearchTabPage";
			this.telSearchTabPage.Size = new System.Drawing.Size(340, 345);
			this.telSearchTabPage.TabIndex = 6;
			this.telSearchTabPage.Text = "Tel search";
			this.telSearchTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 1;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Controls.Add(this.searchResultsLabel, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.addressBookSearchQueryControlFragment, 0, 1);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 2;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(340, 345);
			this.tableLayoutPanel4.TabIndex = 1;
			// 
			// searchResultsLabel
			// 
			this.searchResultsLabel.AutoSize = true;
			this.searchResultsLabel.Location = new System.Drawing.Point(3, 0);
			this.searchResultsLabel.Name = "searchResultsLabel";
			this.searchResultsLabel.Padding = new System.Windows.Forms.Padding(3);
			this.searchResultsLabel.Size = new System.Drawing.Size(80, 19);
			this.searchResultsLabel.TabIndex = 0;
			this.searchResultsLabel.Text = "Search results";
			// 
			// addressBookSearchQueryControlFragment
			// 
			this.addressBookSearchQueryControlFragment.BackColor = System.Drawing.Color.White;
			this.addressBookSearchQueryControlFragment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.addressBookSearchQueryControlFragment.IsCompact = true;
			this.addressBookSearchQueryControlFragment.IsHeaderVisible = false;
			this.addressBookSearchQueryControlFragment.Location = new System.Drawing.Point(0, 19);
			this.addressBookSearchQueryControlFragment.Margin = new System.Windows.Forms.Padding(0);
			this.addressBookSearchQueryControlFragment.Name = "addressBookSearchQueryControlFragment";
			this.addressBookSearchQueryControlFragment.SearchResults = null;
			this.addressBookSearchQueryControlFragment.SelectedRecordTypeId = null;
			this.addressBookSearchQueryControlFragment.SelectedSourceIndex = -1;
			this.addressBookSearchQueryControlFragment.Size = new System.Drawing.Size(340, 326);
			this.addressBookSearchQueryControlFragment.Sources = null;
			this.addressBookSearchQueryControlFragment.TabIndex = 0;
			this.addressBookSearchQueryControlFragment.ActivateSearch += new System.EventHandler(this.addressBookSearchResultsControlFragment_ActivateSearch);
			this.addressBookSearchQueryControlFragment.DeactivateSearch += new System.EventHandler(this.addressBookSearchResultsControlFragment_DeactivateSearch);
			// 
			// devicesTabPage
			// 
			this.devicesTabPage.Controls.Add(this.tableLayoutPanel5);
			this.devicesTabPage.Location = new System.Drawing.Point(4, 40);
			this.devicesTabPage.Name = "devicesTabPage";
			this.devicesTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.devicesTabPage.Size = new System.Drawing.Size(340, 345);
			this.devicesTabPage.TabIndex = 7;
			this.devicesTabPage.Text = "Devices";
			this.devicesTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.ColumnCount = 1;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Controls.Add(this.preferedDeviceControlFragment1, 0, 1);
			this.tableLayoutPanel5.Controls.Add(this.devFeaturesLabel, 0, 0);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 2;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(334, 339);
			this.tableLayoutPanel5.TabIndex = 2;
			// 
			// preferedDeviceControlFragment1
			// 
			this.preferedDeviceControlFragment1.BackColor = System.Drawing.Color.White;
			this.preferedDeviceControlFragment1.Devices = null;
			this.preferedDeviceControlFragment1.DialingEndpoints = null;
			this.preferedDeviceControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.preferedDeviceControlFragment1.Location = new System.Drawing.Point(3, 16);
			this.preferedDeviceControlFragment1.Name = "preferedDeviceControlFragment1";
			this.preferedDeviceControlFragment1.PreferredDialingEndpointId = null;
			this.preferedDeviceControlFragment1.Size = new System.Drawing.Size(328, 320);
			this.preferedDeviceControlFragment1.TabIndex = 3;
			// 
			// devFeaturesLabel
			// 
			this.devFeaturesLabel.AutoSize = true;
			this.devFeaturesLabel.Location = new System.Drawing.Point(3, 0);
			this.devFeaturesLabel.Name = "devFeaturesLabel";
			this.devFeaturesLabel.Size = new System.Drawing.Size(87, 13);
			this.devFeaturesLabel.TabIndex = 1;
			this.devFeaturesLabel.Text = "Preferred Device";
			// 
			// acdTabPage
			// 
			this.acdTabPage.Controls.Add(this.tableLayoutPanel6);
			this.acdTabPage.Location = new System.Drawing.Point(4, 40);
			this.acdTabPage.Name = "acdTabPage";
			this.acdTabPage.Size = new System.Drawing.Size(340, 345);
			this.acdTabPage.TabIndex = 8;
			this.acdTabPage.Text = "Call Center";
			this.acdTabPage.UseVisualStyleBackColor = true;
			this.acdTabPage.Click += new System.EventHandler(this.acdTabPage_Click);
			// 
			// tableLayoutPanel6
			// 
			this.tableLayoutPanel6.ColumnCount = 1;
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel6.Controls.Add(this.acdFeaturesLabel, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.acdFullControlFragment1, 0, 1);
			this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 2;
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel6.Size = new System.Drawing.Size(340, 345);
			this.tableLayoutPanel6.TabIndex = 1;
			// 
			// acdFeaturesLabel
			// 
			this.acdFeaturesLabel.AutoSize = true;
			this.acdFeaturesLabel.Location = new System.Drawing.Point(3, 0);
			this.acdFeaturesLabel.Name = "acdFeaturesLabel";
			this.acdFeaturesLabel.Size = new System.Drawing.Size(58, 13);
			this.acdFeaturesLabel.TabIndex = 0;
			this.acdFeaturesLabel.Text = "Call Center";
			// 
			// acdFullControlFragment1
			// 
			this.acdFullControlFragment1.CallCenters = null;
			this.acdFullControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.acdFullControlFragment1.Location = new System.Drawing.Point(0, 13);
			this.acdFullControlFragment1.Margin = new System.Windows.Forms.Padding(0);
			this.acdFullControlFragment1.Name = "acdFullControlFragment1";
			this.acdFullControlFragment1.SelectedAgentState = null;
			this.acdFullControlFragment1.Size = new System.Drawing.Size(340, 332);
			this.acdFullControlFragment1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Cyan;
			this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
			this.panel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.panel1.Size = new System.Drawing.Size(398, 90);
			this.panel1.TabIndex = 1;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.pictureBox1.Image = global::IXRIRIX.Presentation.Windows.Properties.Resources.placeholder32;
			this.pictureBox1.Location = new System.Drawing.Point(0, 29);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// traySideMenu1
			// 
			this.traySideMenu1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.traySideMenu1.BackColor = System.Drawing.Color.Black;
			this.traySideMenu1.Location = new System.Drawing.Point(0, 91);
			this.traySideMenu1.Margin = new System.Windows.Forms.Padding(0);
			this.traySideMenu1.Name = "traySideMenu1";
			this.tableLayoutPanel1.SetRowSpan(this.traySideMenu1, 2);
			this.traySideMenu1.Size = new System.Drawing.Size(50, 457);
			this.traySideMenu1.TabIndex = 2;
			this.traySideMenu1.ModeChanged += new System.EventHandler(this.traySideMenu1_ModeChanged);
			this.traySideMenu1.SomethingClicked += new System.EventHandler(this.traySideMenu1_SomethingClicked);
			this.traySideMenu1.Load += new System.EventHandler(this.traySideMenu1_Load);
			// 
			// searchControl1
			// 
			this.searchControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.searchControl1.BackColor = System.Drawing.SystemColors.Control;
			this.searchControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.searchControl1.Location = new System.Drawing.Point(55, 517);
			this.searchControl1.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
			this.searchControl1.Name = "searchControl1";
			this.searchControl1.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.searchControl1.SearchQuery = "";
			this.searchControl1.Size = new System.Drawing.Size(338, 24);
			this.searchControl1.TabIndex = 4;
			this.searchControl1.DelayedSearchQueryChanged += new System.EventHandler(this.searchControl1_SearchQueryChanged);
			this.searchControl1.SearchAction += new System.EventHandler<IXRIRIX.Common.Windows.Controls.WatermarkTextBox.EnterPressedEventArgs>(this.searchControl1_SearchAction);
			// 
			// separatorControl1
			// 
			this.separatorControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.separatorControl1.BackColor = System.Drawing.Color.Red;
			this.tableLayoutPanel1.SetColumnSpan(this.separatorControl1, 2);
			this.separatorControl1.Location = new System.Drawing.Point(0, 90);
			this.separatorControl1.Margin = new System.Windows.Forms.Padding(0);
			this.separatorControl1.Name = "separatorControl1";
			this.separatorControl1.Size = new System.Drawing.Size(398, 1);
			this.separatorControl1.TabIndex = 5;
			this.separatorControl1.Text = "separatorControl1";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Device features";
			// 
			// TrayMenuControlFragment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
			this.Controls.Add(this.tableLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "TrayMenuControlFragment";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.Size = new System.Drawing.Size(400, 550);
			this.Load += new System.EventHandler(this.MenuControl_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.homeTabPage.ResumeLayout(false);
			this.helpTabPage.ResumeLayout(false);
			this.webBrowserNotToStealFocusPanel.ResumeLayout(false);
			this.webBrowserNotToStealFocusPanel.PerformLayout();
			this.recentTabPage.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.cpTabPage.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.exitTabPage.ResumeLayout(false);
			this.searchTabPage.ResumeLayout(false);
			this.searchTabPage.PerformLayout();
			this.telSearchTabPage.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.devicesTabPage.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.acdTabPage.ResumeLayout(false);
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel panel1;
		private TraySideMenuControlFragment traySideMenu1;
		private IXRIRIX.Common.Windows.Controls.TablessControl tabControl1;
		private System.Windows.Forms.TabPage homeTabPage;
		private System.Windows.Forms.TabPage helpTabPage;
		private System.Windows.Forms.TabPage recentTabPage;
		private System.Windows.Forms.TabPage exitTabPage;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TabPage searchTabPage;
		private System.Windows.Forms.Label dummyLoadingLabel;
		private CallHistoryControlFragment recentCallHistoryControlFragment;
		private WebBrowserEx webBrowser;
		private System.Windows.Forms.Panel webBrowserNotToStealFocusPanel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Label recentCallsLabel;
		private System.Windows.Forms.LinkLabel showCallHistoryLabel;
		private System.Windows.Forms.TabPage cpTabPage;
		private AvailabilityControlFragment availabilityControlFragment1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Label availLabel;
		private IXRIRIX.Presentation.Windows.Controls.SearchControl searchControl1;
		private System.Windows.Forms.TabPage telSearchTabPage;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Label searchResultsLabel;
		private AddressBookSearchControlFragment addressBookSearchQueryControlFragment;
		private HomeMenuControlFragment homeMenuControlFragment1;
		private ExitMenuControlFragment exitMenuControlFragment1;
		private System.Windows.Forms.TabPage devicesTabPage;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.Label devFeaturesLabel;
		private System.Windows.Forms.Label label1;
		private PreferedDeviceControlFragment preferedDeviceControlFragment1;
		private IXRIRIX.Common.Windows.Controls.SeparatorControl separatorControl1;
		private System.Windows.Forms.TabPage acdTabPage;
		private AcdFullControlFragment acdFullControlFragment1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private System.Windows.Forms.Label acdFeaturesLabel;
	}
}
