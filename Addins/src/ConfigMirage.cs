/*
 * Settings page for the Mirage addin, where the user enters a service URL, a participant and a
 * token. ConfigCore moves these three fields into and out of a dbPacket and stores the token only
 * AES-encrypted under EncryptionKey. A button opens the server's login page for the participant
 * with the system's default handler. After translation, a layout handler lines the fields up
 * beside the widest label.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using UCClient;

namespace Addins {
    /// <summary>
    /// Configuration dialog for the Mirage addin.
    /// </summary>
    public class ConfigMirage : ConfigBase {

        private IContainer components;
        private TextBox textBoxUrl;
        private Label label3;
        private Label label1;
        private TextBox textBoxParticipant;
        /// <summary>
        /// Masked with the system password character; its text is only ever written to the packet
        /// encrypted.
        /// </summary>
        private TextBox textBoxToken;
        private Label label2;
        private Button GetTokenButton;

        /// <summary>
        /// Both values come from Mirage's statics, so the page and the addin show the same name and
        /// icon.
        /// </summary>
        public override string AddinName { get { return Mirage.AddinName; } }
        public override Icon AddinIcon { get { return Mirage.AddinIcon; } }

        /// <summary>
        /// Creates a new configuration dialog.
        /// </summary>
        public ConfigMirage() {
            InitializeComponent();
            // Mirage.LoadCore decrypts with the same literal key, so the two must stay equal or
            // the loaded token comes out wrong.
            EncryptionKey = "Mirage";
        }

        /// <summary>
        /// Gets or sets the configuration entered by the user.
        /// </summary>
        public override dbPacket ConfigCore {
            get {
                // Starts from the base packet so its settings are kept, then adds this page's
                // three keys.
                dbPacket Pkt = base.ConfigCore;
                Pkt["Url"] = textBoxUrl.Text;
                Pkt["Participant"] = textBoxParticipant.Text;
                Pkt["EncryptedToken"] = Utility.EncryptAes(textBoxToken.Text, EncryptionKey);
                return Pkt;
            }
            set {
                if (value != null) {
                    // When value is non-null, it is expected to hold these keys.
                    textBoxUrl.Text = value["Url"].ToString();
                    textBoxParticipant.Text = value["Participant"].ToString();
                    textBoxToken.Text = Utility.DecryptAes(value["EncryptedToken"].ToString(), EncryptionKey);
                    if (string.IsNullOrEmpty(textBoxToken.Text)) textBoxToken.Text = value["Token"].ToString();  // support old imports that were not encrypted
                } else {
                    textBoxUrl.Text = "";
                    textBoxParticipant.Text = "";
                    textBoxToken.Text = "";
                }
                // Runs after the fields are filled in both branches, so the base sees the same
                // packet, null included.
                base.ConfigCore = value;
            }
        }

        /// <summary>
        /// Event handler - be notified when the user wants to test the configuration.
        /// </summary>
        public override void Test() {
            try {
                throw new NotImplementedException();
            } catch (Exception e) {
                Utility.LocalizedMessageBox("Test failed.\r\nError: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning, new string[] { e.Message });
            }
        }


        /// <summary>
        /// Event handler - be notified when the translation is complete.
        /// </summary>
        private void ConfigMirage_Layout(object sender, LayoutEventArgs e) {
            if (Translated) {
                // RightmostLabel is 70 from the designer, so fieldLeft is 78; on a 310-wide page
                // fieldWidth is 232.
                int fieldLeft = RightmostLabel + 8;
                int fieldWidth = Width - fieldLeft;
                // For right-to-left text the fields and button move to the left edge and keep the
                // width computed above, leaving room for the labels on the right.
                if (Utility.Trans.RightToLeft == RightToLeft.Yes) {
                    fieldLeft = 0;
                    GetTokenButton.Left = 0;
                } else {
                    // With the designer sizes this gives 310 - 87 = 223, the button's original
                    // position.
                    GetTokenButton.Left = Width - GetTokenButton.Width;
                }
                textBoxUrl.Left = textBoxParticipant.Left = textBoxToken.Left = fieldLeft;
                textBoxUrl.Width = textBoxParticipant.Width = textBoxToken.Width = fieldWidth;
            }
        }

        /// <summary>
        /// Event handler - be notified when the user clicks the Get token button.
        /// </summary>
        private void GetTokenButton_Click(object sender, EventArgs e) {
            // A URL typed without a scheme is rewritten in the box itself, so the corrected text
            // is also what gets saved.
            if (!textBoxUrl.Text.Contains("://")) {
                textBoxUrl.Text = "https://" + textBoxUrl.Text;
            }
            if (!Uri.TryCreate(textBoxUrl.Text, UriKind.Absolute, out Uri url)) {
                Utility.LocalizedMessageBox("Please enter a valid URL.", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning, new string[0]);
                textBoxUrl.Focus();
                return;
            }

            // Parsing an empty string yields an empty collection that encodes values when
            // converted back to a string.
            var query = System.Web.HttpUtility.ParseQueryString("");
            query["userid"] = textBoxParticipant.Text;

            var builder = new UriBuilder(url);
            // Replaces any path the user entered; only the scheme, host and port of the typed URL
            // survive.
            builder.Path = "GoIntegratorPortal/MirageLogin.aspx";
            builder.Query = query.ToString();

            // Process.Start with a URL string hands it to the system's default handler; no result
            // comes back to this page.
            Process.Start(builder.ToString());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes the designer container before the base control cleans up the rest.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            textBoxUrl = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            textBoxParticipant = new System.Windows.Forms.TextBox();
            textBoxToken = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            GetTokenButton = new System.Windows.Forms.Button();
            base.SuspendLayout();
            // 
            // textBoxUrl
            // 
            textBoxUrl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            textBoxUrl.Location = new System.Drawing.Point(76, 3);
            textBoxUrl.Name = "textBoxUrl";
            textBoxUrl.Size = new System.Drawing.Size(234, 23);
            textBoxUrl.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 6);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(25, 15);
            label3.TabIndex = 0;
            label3.Text = "Url:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 35);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(67, 15);
            label1.TabIndex = 2;
            label1.Text = "Participant:";
            // 
            // textBoxParticipant
            // 
            textBoxParticipant.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            textBoxParticipant.Location = new System.Drawing.Point(76, 32);
            textBoxParticipant.Name = "textBoxParticipant";
            textBoxParticipant.Size = new System.Drawing.Size(234, 23);
            textBoxParticipant.TabIndex = 3;
            // 
            // textBoxToken
            // 
            textBoxToken.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            textBoxToken.Location = new System.Drawing.Point(76, 61);
            textBoxToken.Name = "textBoxToken";
            textBoxToken.Size = new System.Drawing.Size(234, 23);
            textBoxToken.TabIndex = 5;
            textBoxToken.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 64);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(41, 15);
            label2.TabIndex = 4;
            label2.Text = "Token:";
            // 
            // GetTokenButton
            // 
            GetTokenButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            GetTokenButton.Location = new Point(223, 90);
            GetTokenButton.Name = "GetTokenButton";
            GetTokenButton.Size = new Size(87, 27);
            GetTokenButton.TabIndex = 6;
            GetTokenButton.Text = "Get token";
            GetTokenButton.UseVisualStyleBackColor = true;
            GetTokenButton.Click += new EventHandler(GetTokenButton_Click);
            // 
            // ConfigMirage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(GetTokenButton);
            Controls.Add(textBoxToken);
            Controls.Add(label2);
            Controls.Add(textBoxParticipant);
            Controls.Add(label1);
            Controls.Add(textBoxUrl);
            Controls.Add(label3);
            Name = "ConfigMirage";
            RightmostLabel = 70;
            Size = new System.Drawing.Size(310, 117);
            Layout += new System.Windows.Forms.LayoutEventHandler(ConfigMirage_Layout);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }

}
