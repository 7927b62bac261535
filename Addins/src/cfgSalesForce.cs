/*
 * Edits the add-in's Salesforce settings in a WinForms panel and converts them to and from a
 * dbPacket. SetValues picks the "addinconfig" subpacket, or the packet itself, and hands it to the
 * Config setter. That setter fills the boxes, recovers the password through a chain of stored keys
 * and checks the record types. GetValues wraps whatever the Config getter builds from the boxes.
 * Test and the hidden Test button try a SOAP login with the typed credentials and report the
 * outcome in a message box, while label resize events feed the layout handler that lines the
 * inputs up behind the widest caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UCClient;

namespace Addins
{
    /// <summary>
    /// Settings panel for the login, the record-page templates and the searched record types; the
    /// layout sizes inputs from the widest label.
    /// </summary>
    public class cfgSalesForce : UserControl
    {
        /// <summary>
        /// Right edge in pixels of the widest caption label seen so far. It stays 0 until a label
        /// raises Resize.
        /// </summary>
        int widestLabel = 0;
        /// <summary>
        /// InitializeComponent never assigns this, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label4;
        private CheckedListBox checkedListBoxEntities;
        private TextBox textBoxPassword;
        private Label label3;
        private TextBox textBoxUser;
        private Label label2;
        private TextBox textBoxPopUrlAccounts;
        private Label label1;
        private TextBox textBoxPopUrlContacts;
        private Label label5;
        private TextBox textBoxPopUrlLeads;
        private Label label6;
        private TextBox textBoxUrl;
        private TextBox textBoxOrgId;
        private Button buttonTest;
        private Label hint;
        /// <summary>
        /// Has no input box. The setter loads it and the getter writes it back unchanged, so it
        /// passes through the panel as loaded.
        /// </summary>
        string portalId = string.Empty;

        public cfgSalesForce()
        {
            InitializeComponent();
            // This replaces the designer items with translated names, which keeps the same order:
            // Accounts, Contacts, Leads. Both Config accessors rely on that order.
            checkedListBoxEntities.Items.Clear();
			checkedListBoxEntities.Items.Add(addinsBase.trans.Translate("Accounts"));
			checkedListBoxEntities.Items.Add(addinsBase.trans.Translate("Contacts"));
			checkedListBoxEntities.Items.Add(addinsBase.trans.Translate("Leads"));
		}

        /// <summary>
        /// A null or invalid packet reaches the Config setter as null. That clears the user and
        /// password and checks all types.
        /// </summary>
        public void SetValues(UCClient.dbPacket cfg)
        {
            if (null != cfg && cfg.Valid())
            {
                UCClient.dbPacket dbAddinConfig = cfg.get_SubPacket("addinconfig", false);
                // An empty "addinconfig" subpacket means the settings sit directly in cfg.
                if (dbAddinConfig.OuterXml == "")
                    dbAddinConfig = cfg;
                this.Config = dbAddinConfig;
            }
            else
                this.Config = null;
        }

        /// <summary>
        /// Reading Config protects the password anew and may overwrite the org-id box, so each call
        /// builds a fresh packet.
        /// </summary>
        public UCClient.dbPacket GetValues()
        {
            // The result wraps the settings in an "xml" root.
            UCClient.dbPacket packResult = new UCClient.dbPacket("xml", "");
            packResult.Append(this.Config);
            return packResult;
        }

        public UCClient.dbPacket Config
        {
            get
            {
                UCClient.dbPacket retVal = new UCClient.dbPacket("addinconfig", "");
				retVal.set_Value("user", true, this.textBoxUser.Text);
				// The old plain "password" and "EncryptedPassword" keys are always written empty,
				// so only "ProtectedPassword" holds the password on save.
				retVal.set_Value("password", null, "");

                // For example, with user "u@h/00D9" the '@' is at 1 and "/00D" is at 3, so the
                // org-id box becomes "00D9".
                int ix = this.textBoxUser.Text.IndexOf("/00D");
                // With no '@', IndexOf returns -1, so any "/00D" match passes this test.
                if (ix != -1 && ix > this.textBoxUser.Text.IndexOf('@'))
                    this.textBoxOrgId.Text = this.textBoxUser.Text.Substring(ix + 1);

                // When the username has no qualifying suffix, the org id loaded earlier by the
                // setter is saved unchanged.
                retVal.set_Value("OrgId", null, this.textBoxOrgId.Text);
                retVal.set_Value("CommunityUrl", null, this.textBoxUrl.Text);
                retVal.set_Value("PortalId", null, portalId);
                retVal.set_Value("PopUrlAccounts", null, this.textBoxPopUrlAccounts.Text);
                retVal.set_Value("PopUrlContacts", null, this.textBoxPopUrlContacts.Text);
                retVal.set_Value("PopUrlLeads", null, this.textBoxPopUrlLeads.Text);

                retVal.set_Value("EncryptedPassword", null, "");

                // If Protect throws, all three password keys end up empty in the returned packet.
                try
                {
                    // LocalMachine scope lets any account on this machine unprotect the value, but
                    // another machine cannot, so the setter then falls back to the older keys.
                    retVal.set_Value("ProtectedPassword", null,
                        Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(this.textBoxPassword.Text), new byte[0], System.Security.Cryptography.DataProtectionScope.LocalMachine)));
                }
                catch { retVal.set_Value("ProtectedPassword", null, string.Empty); }

                //<objects>
                UCClient.dbPacket dbObjects = new UCClient.dbPacket("objects", "");
                // Checked indices follow the item order set in the constructor.
                foreach (int ix1 in this.checkedListBoxEntities.CheckedIndices)
                    switch (ix1)
                    {
                        case 0: dbObjects.AppendValues("Accounts"); break;
                        case 1: dbObjects.AppendValues("Contacts"); break;
                        case 2: dbObjects.AppendValues("Leads"); break;
                    }
                // This is added even when nothing is checked, so a reload then checks no types
                // instead of all of them.
                retVal.SubPackets.Add(dbObjects);

                return retVal;
            }
            set
            {
                if (null != value && value.Valid())
                {
                    this.textBoxOrgId.Text = value.get_Value("OrgId", "").ToString();
                    this.textBoxUrl.Text = value.get_Value("CommunityUrl", "").ToString();
                    this.textBoxUser.Text = value.get_Value("user", "").ToString();
                    this.textBoxPopUrlAccounts.Text = value.get_Value("PopUrlAccounts", "").ToString();
                    this.textBoxPopUrlContacts.Text = value.get_Value("PopUrlContacts", "").ToString();
                    this.textBoxPopUrlLeads.Text = value.get_Value("PopUrlLeads", "").ToString();
                    this.portalId = value.get_Value("PortalId", "").ToString();

                    try
                    {
                        // An empty, non-Base64 or foreign-machine value throws and leaves the box
                        // empty, which starts the fallback chain below.
                        textBoxPassword.Text = System.Text.Encoding.UTF8.GetString(
                            System.Security.Cryptography.ProtectedData.Unprotect(
                            Convert.FromBase64String(value.get_Value("ProtectedPassword", "").ToString()),
                            new byte[0],
                            System.Security.Cryptography.DataProtectionScope.LocalMachine));
                    }
                    catch { this.textBoxPassword.Text = string.Empty; }
                    // The older keys are read only when the protected value gave empty text, first
                    // the AES value and then the plain one.
                    if (this.textBoxPassword.Text == "")
                    {
                        // Helper.DecryptAES gets the stored text and the fixed "Salesforce"
                        // argument. An empty result moves on to the plain key.
                        this.textBoxPassword.Text = Helper.DecryptAES(value.get_Value("EncryptedPassword", "").ToString(), "Salesforce");
                        if (this.textBoxPassword.Text == "") //fallback for previous users
                            this.textBoxPassword.Text = value.get_Value("password", "").ToString();
                    }

                    int ix;
                    // Every check is cleared first, so choices from an earlier load do not linger.
                    for (ix = 0; ix < this.checkedListBoxEntities.Items.Count; ix++)
                        this.checkedListBoxEntities.SetItemChecked(ix, false);
                    // A missing "objects" subpacket checks every type, while an empty one checks
                    // none.
                    if (!value.HasSubPacket("objects"))
                        for (ix = 0; ix < this.checkedListBoxEntities.Items.Count; ix++)
                            this.checkedListBoxEntities.SetItemChecked(ix, true);
                    else
                    {
                        UCClient.dbPacket dbObjects = value.get_SubPacket("objects", false);
                        // The parsed enum value is used as a list index, so the enum's numbers
                        // must match the item positions. IsDefined matches case-sensitively, so a
                        // name in other casing is skipped.
                        Type type = SalesForce.Objects.Accounts.GetType();

                        // The name of each child subpacket is tested against the enum names, and
                        // names that do not match are ignored.
                        foreach (UCClient.dbPacket dbObjectType in dbObjects.SubPackets)
                            if (Enum.IsDefined(type, dbObjectType.Name))
                                this.checkedListBoxEntities.SetItemChecked((int)Enum.Parse(type, dbObjectType.Name, true), true);
                    }
                }
                else
                {
                    // Only the user, the password and the checks are reset. The URL template boxes
                    // keep their text.
                    this.textBoxUser.Text = this.textBoxPassword.Text = "";
                    // This matches the missing-"objects" case, where all types start checked.
                    for (int ix2 = 0; ix2 < this.checkedListBoxEntities.Items.Count; ix2++)
                        this.checkedListBoxEntities.SetItemChecked(ix2, true);
                }
            }
        }

        /// <summary>
        /// Builds the login endpoint and scope from the username box and calls login with the
        /// password box. Any exception from setup or login is reported through the catch.
        /// </summary>
        public void Test()
        {
            wsSalesForce.SforceService service = new wsSalesForce.SforceService();
            try
            {
                string url = "https://login.salesforce.com/services/Soap/u/26.0";
                string username = this.textBoxUser.Text;
                string orgId = "";
                // Text before the first colon becomes the login host. For example,
                // "my.host:u@h/00D9" puts my.host in place of login.salesforce.com and leaves the
                // username "u@h/00D9".
                int ix = username.IndexOf(':');
                if (ix != -1)
                {
                    url = "https://" + username.Substring(0, ix) + "/services/Soap/u/26.0";
                    username = username.Substring(ix + 1);
                }
                // No '@' position check is made here. Continuing the example, orgId becomes "00D9"
                // and the username becomes "u@h".
                ix = username.IndexOf("/00D");
                if (ix != -1)
                {
                    orgId = username.Substring(ix + 1);
                    username = username.Substring(0, ix);
                    // The login scope header is set only when an org id is present.
                    service.LoginScopeHeaderValue = new wsSalesForce.LoginScopeHeader();
                    service.LoginScopeHeaderValue.organizationId = orgId;
                }
                service.Url = url;

                // The returned login result is used only for its passwordExpired flag.
                if (service.login(username,
                    this.textBoxPassword.Text).passwordExpired)
                    Utility.LocalizedMessageBox("The password has expired. Please use salesforce.com to reset it before using the plugin.",
                    "Salesforce", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    Utility.LocalizedMessageBox("Test succeeded!", "Salesforce", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exception1)
            {
                // The exception message is passed as the argument for the <1> slot in the
                // localized text.
                Utility.LocalizedMessageBox("Test failed.\r\nMessage: <1>", "Salesforce", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, exception1.Message);
            }
        }
        /// <summary>
        /// Handles the Test button, which the designer creates hidden. Its messages carry a
        /// different caption from Test.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
		{
			wsSalesForce.SforceService service = new wsSalesForce.SforceService();
			try
			{
                // The username goes to login as typed, without the host or org-id split that Test
                // applies.
                if (service.login(this.textBoxUser.Text,
                    this.textBoxPassword.Text).passwordExpired)
					Utility.LocalizedMessageBox("The password has expired. Please use salesforce.com to reset it before using the plugin.",
                    "SalesForce Plugin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				else
					Utility.LocalizedMessageBox("Test succeeded!", "SalesForce Plugin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception exception1)
			{
				Utility.LocalizedMessageBox("Test failed.\r\nMessage: <1>", "SalesForce Plugin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, exception1.Message);
			}
		}
        
		private void label_Resize(object sender, EventArgs e)
        {
            // The captions sit at x = 0, so Right equals their width. For example, "Account URL:"
            // at 79 wide beats "Password:" at 60.
            int right = ((Control)sender).Right;
            // widestLabel only grows, so shrinking a label never moves the inputs back left.
            if (right > widestLabel) { widestLabel = right; }
        }

        /// <summary>
        /// Each Layout pass moves and stretches the inputs from widestLabel and the control's
        /// current width.
        /// </summary>
        private void cfgSalesforce_Layout(object sender, LayoutEventArgs e)
        {
            // Zero means no label has reported a size yet, and the designer positions stay.
            if (widestLabel != 0)
            {
                // With widestLabel 79, every input starts at x = 87, leaving an 8-pixel gap after
                // the caption.
                this.textBoxUser.Left = this.textBoxPassword.Left = this.textBoxOrgId.Left = this.checkedListBoxEntities.Left = this.textBoxPopUrlAccounts.Left = this.textBoxPopUrlContacts.Left = this.textBoxPopUrlLeads.Left = this.hint.Left = widestLabel + 8;
                // textBoxUrl follows the org-id box, so textBoxOrgId must be placed first.
                this.textBoxUrl.Left = this.textBoxOrgId.Right + 8;

                // With the panel 294 wide and inputs at 87, each of these becomes 207 wide and
                // reaches the right edge.
                this.textBoxUser.Width = this.textBoxPassword.Width = this.checkedListBoxEntities.Width = this.textBoxPopUrlLeads.Width = this.textBoxPopUrlContacts.Width = this.textBoxPopUrlAccounts.Width = this.hint.Width = this.Width - this.textBoxPassword.Left;
                // This width is measured from the org-id box's left edge rather than from
                // textBoxUrl's own left.
                this.textBoxUrl.Width = this.Width - textBoxOrgId.Left;
            }
        }

        /// <summary>
        /// Only the base disposal has work here, because components stays null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires label_Resize on the six caption labels but not on hint, and wires
        /// cfgSalesforce_Layout on the control. textBoxOrgId, textBoxUrl and buttonTest are created
        /// hidden, and the list items set here are replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new Label();
            this.checkedListBoxEntities = new CheckedListBox();
            this.textBoxPassword = new TextBox();
            this.label3 = new Label();
            this.textBoxUser = new TextBox();
            this.label2 = new Label();
            this.textBoxPopUrlAccounts = new TextBox();
            this.label1 = new Label();
            this.textBoxPopUrlContacts = new TextBox();
            this.label5 = new Label();
            this.textBoxPopUrlLeads = new TextBox();
            this.label6 = new Label();
            this.textBoxUrl = new TextBox();
            this.textBoxOrgId = new TextBox();
            this.buttonTest = new Button();
            this.hint = new Label();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0, 188);
            this.label4.Name = "label4";
            this.label4.Size = new Size(50, 15);
            this.label4.TabIndex = 5;
            this.label4.Text = "Objects:";
            this.label4.Resize += new EventHandler(this.label_Resize);
            // 
            // checkedListBoxEntities
            // 
            this.checkedListBoxEntities.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.checkedListBoxEntities.CheckOnClick = true;
            this.checkedListBoxEntities.FormattingEnabled = true;
            this.checkedListBoxEntities.Items.AddRange(new object[] { "Accounts", "Contacts", "Leads" });
            this.checkedListBoxEntities.Location = new Point(90, 188);
            this.checkedListBoxEntities.Name = "checkedListBoxEntities";
            this.checkedListBoxEntities.Size = new Size(204, 58);
            this.checkedListBoxEntities.TabIndex = 6;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPassword.Location = new Point(90, 30);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(204, 23);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0, 33);
            this.label3.Name = "label3";
            this.label3.Size = new Size(60, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "Password:";
            this.label3.Resize += new EventHandler(this.label_Resize);
            // 
            // textBoxUser
            // 
            this.textBoxUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxUser.Location = new Point(90, 0);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new Size(204, 23);
            this.textBoxUser.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Username:";
            this.label2.Resize += new EventHandler(this.label_Resize);
            // 
            // textBoxPopUrlAccounts
            // 
            this.textBoxPopUrlAccounts.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPopUrlAccounts.Location = new Point(90, 59);
            this.textBoxPopUrlAccounts.Name = "textBoxPopUrlAccounts";
            this.textBoxPopUrlAccounts.Size = new Size(204, 23);
            this.textBoxPopUrlAccounts.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0, 62);
            this.label1.Name = "label1";
            this.label1.Size = new Size(79, 15);
            this.label1.TabIndex = 9;
            this.label1.Text = "Account URL:";
            this.label1.Resize += new EventHandler(this.label_Resize);
            // 
            // textBoxPopUrlContacts
            // 
            this.textBoxPopUrlContacts.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPopUrlContacts.Location = new Point(90, 88);
            this.textBoxPopUrlContacts.Name = "textBoxPopUrlContacts";
            this.textBoxPopUrlContacts.Size = new Size(204, 23);
            this.textBoxPopUrlContacts.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0, 91);
            this.label5.Name = "label5";
            this.label5.Size = new Size(76, 15);
            this.label5.TabIndex = 11;
            this.label5.Text = "Contact URL:";
            this.label5.Resize += new EventHandler(this.label_Resize);
            // 
            // textBoxPopUrlLeads
            // 
            this.textBoxPopUrlLeads.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPopUrlLeads.Location = new Point(90, 117);
            this.textBoxPopUrlLeads.Name = "textBoxPopUrlLeads";
            this.textBoxPopUrlLeads.Size = new Size(204, 23);
            this.textBoxPopUrlLeads.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0, 120);
            this.label6.Name = "label6";
            this.label6.Size = new Size(59, 15);
            this.label6.TabIndex = 13;
            this.label6.Text = "Lead URL:";
            this.label6.Resize += new EventHandler(this.label_Resize);
            // 
            // textBoxUrl
            // 
            this.textBoxUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxUrl.Location = new Point(126, 191);
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.Size = new Size(57, 23);
            this.textBoxUrl.TabIndex = 17;
            this.textBoxUrl.Visible = false;
            // 
            // textBoxOrgId
            // 
            this.textBoxOrgId.Location = new Point(54, 191);
            this.textBoxOrgId.Name = "textBoxOrgId";
            this.textBoxOrgId.Size = new Size(66, 23);
            this.textBoxOrgId.TabIndex = 16;
            this.textBoxOrgId.Visible = false;
            // 
            // buttonTest
            // 
            this.buttonTest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonTest.Location = new Point(190, 188);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new Size(87, 27);
            this.buttonTest.TabIndex = 15;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Visible = false;
            this.buttonTest.Click += new EventHandler(this.buttonTest_Click);
            // 
            // hint
            // 
            this.hint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.hint.AutoEllipsis = true;
            this.hint.Location = new Point(87, 143);
            this.hint.Name = "hint";
            this.hint.Size = new Size(207, 33);
            this.hint.TabIndex = 18;
            this.hint.Text = "Leave blank for default. \r\n{{ID}} is replaced with record id.";
            // 
            // cfgSalesForce
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.hint);
            this.Controls.Add(this.textBoxUrl);
            this.Controls.Add(this.textBoxOrgId);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.textBoxPopUrlLeads);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxPopUrlContacts);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxPopUrlAccounts);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.checkedListBoxEntities);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.label2);
            this.Font = new Font("Segoe UI", 9F);
            this.Name = "cfgSalesForce";
            this.Size = new Size(294, 246);
            this.Layout += new LayoutEventHandler(this.cfgSalesforce_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
