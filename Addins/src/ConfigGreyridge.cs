/*
 * Configuration panel for the Greyridge add-in that collects a URL, username and password and
 * converts them to and from a dbPacket through ConfigCore. The getter starts from the base packet
 * and adds the three values, with the password AES-encrypted under EncryptionKey. The setter fills
 * the text boxes and then hands the packet to the base class. Test builds a GreyridgeClient from
 * the current box contents, runs one search and reports the HTTP status in a localized message
 * box. The Layout handler realigns the boxes once the labels have been translated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Addins.Properties;
using UCClient;

namespace Addins
{
	public class ConfigGreyridge : ConfigBase
	{
		private IContainer components;
		private TextBox textBoxPassword;
		private Label label3;
		private TextBox textBoxUrl;
		private Label label2;
		private TextBox textBoxUsername;
		private Label label1;

		public override string AddinName
		{
			get { return Resources.Greyridge_Name; }
		}

		public override Icon AddinIcon
		{
			get { return Resources.Greyridge; }
		}

		public ConfigGreyridge()
		{
			InitializeComponent();
			// ConfigCore uses EncryptionKey in both directions, so it has to be set here before
			// any packet is read or written; a different key would leave earlier saved passwords
			// unreadable.
			EncryptionKey = "GreyRidge";
			AddEntities(Greyridge.Entity.Customers);
		}

		public override dbPacket ConfigCore
		{
			get
			{
				// The base packet comes first so the values this panel adds sit alongside whatever
				// the base class stores.
				dbPacket result = base.ConfigCore;
				result.Value("Url", null, textBoxUrl.Text);
				result.Value("EncryptedPassword", null, Utility.EncryptAes(textBoxPassword.Text, EncryptionKey));
				result.Value("Username", null, textBoxUsername.Text);
				return result;
			}
			set
			{
				if (value != null)
				{
					textBoxUrl.Text = value.Value("Url", null).ToString();
					textBoxUsername.Text = value.Value("Username", null).ToString();
					// When decryption yields an empty string, the next branch falls back to the
					// unencrypted Password value.
					textBoxPassword.Text = Utility.DecryptAes(value.Value("EncryptedPassword", null).ToString(), EncryptionKey);
					if (string.IsNullOrEmpty(textBoxPassword.Text))
					{
						// don't remove the following block for backward compatibility
						textBoxPassword.Text = value.Value("Password", null).ToString();
					}
				}
				else
				{
					// A null packet empties the URL and password boxes and is still passed on to
					// the base class.
					textBoxUrl.Text = "";
					textBoxPassword.Text = "";
				}
				base.ConfigCore = value;
			}
		}

		public override void Test()
		{
			try
			{
				GreyridgeClient client = new GreyridgeClient(textBoxUrl.Text, textBoxUsername.Text, textBoxPassword.Text);
				// Only the status code of this fixed search is checked; the returned records are
				// ignored.
				GreyridgeClient.SearchResults searchResults = client.Search("", "", "01632960000", "", "Customer", "");
				switch (searchResults.Code)
				{
					case HttpStatusCode.OK:
						Utility.LocalizedMessageBox("Test succeeded!", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					case HttpStatusCode.NotFound:
						Utility.LocalizedMessageBox("Test failed. Please check the URL.", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					case HttpStatusCode.Unauthorized:
						Utility.LocalizedMessageBox("Test failed. Please check your username and password.", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					case HttpStatusCode.InternalServerError:
						Utility.LocalizedMessageBox("Test failed. An error occurred on the server.", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					case HttpStatusCode.BadRequest:
						Utility.LocalizedMessageBox("Test failed. The server could not understand the request.", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					default:
						Utility.LocalizedMessageBox("Test failed. The server returned an error: " + searchResults.Code, AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
				}
			}
			catch (Exception ex)
			{
				// Connection failures and other thrown errors end up here, and <1> is filled with
				// the exception message.
				Utility.LocalizedMessageBox("Test failed.\r\nError: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, ex.Message);
			}
		}

		private void ConfigGreyridge_Layout(object sender, LayoutEventArgs e)
		{
			if (Translated)
			{
				// The boxes start 8 pixels right of the widest label and run to the panel's edge.
				// With RightmostLabel 63 and a width of 310, left is 71 and width is 239. In
				// right-to-left mode left becomes 0 and the width stays 239.
				int left = this.RightmostLabel + 8;
				int width = this.Width - left;
				if (Utility.Trans.RightToLeft == RightToLeft.Yes)
				{
					left = 0;
				}

				textBoxPassword.Left = textBoxUrl.Left = textBoxUsername.Left = left;
				textBoxPassword.Width = textBoxUrl.Width = textBoxUsername.Width = width;
			}
		}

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

		/// <summary>
		/// RightmostLabel is set to 63, the width of the Username label, which is the widest of the
		/// three; the Layout handler is attached here.
		/// </summary>
		private void InitializeComponent()
		{
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxUrl = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxUsername = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(0, 61);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 15);
			this.label3.TabIndex = 4;
			this.label3.Text = "Password:";
			// 
			// textBoxUrl
			// 
			this.textBoxUrl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.textBoxUrl.Location = new System.Drawing.Point(88, 0);
			this.textBoxUrl.Name = "textBoxUrl";
			this.textBoxUrl.Size = new System.Drawing.Size(222, 23);
			this.textBoxUrl.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(31, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "URL:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(63, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "Username:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.textBoxPassword.Location = new System.Drawing.Point(88, 58);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(222, 23);
			this.textBoxPassword.TabIndex = 5;
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// textBoxUsername
			// 
			this.textBoxUsername.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.textBoxUsername.Location = new System.Drawing.Point(88, 29);
			this.textBoxUsername.Name = "textBoxUsername";
			this.textBoxUsername.Size = new System.Drawing.Size(222, 23);
			this.textBoxUsername.TabIndex = 3;
			// 
			// ConfigGreyridge
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.textBoxUsername);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBoxUrl);
			this.Controls.Add(this.label2);
			this.Name = "ConfigGreyridge";
			this.RightmostLabel = 63;
			this.Size = new System.Drawing.Size(310, 81);
			this.Layout += new LayoutEventHandler(this.ConfigGreyridge_Layout);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
