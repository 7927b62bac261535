/*
 * Configuration panel for the Hubspot add-in with a single API key box. ConfigCore saves the key
 * AES-encrypted under the EncryptionKey "Hubspot", the same literal that Hubspot.LoadCore passes
 * to DecryptAes. Test calls integrations/v1/me with the key as the hapikey query parameter. It
 * uses Hubspot.GetErrorMessage to tell success from failure and shows the portal id or the error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Addins.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using UCClient;

namespace Addins
{
	public class ConfigHubspot : ConfigBase
	{
		private IContainer components;
		private TextBox textBoxPassword;
		private Label label3;

		public override string AddinName
		{
			get { return Resources.Hubspot_Name; }
		}

		public override Icon AddinIcon
		{
			get { return Resources.Hubspot; }
		}

		public ConfigHubspot()
		{
			InitializeComponent();
			EncryptionKey = "Hubspot";
			AddEntities(Hubspot.Entity.Contacts);
		}

		public override dbPacket ConfigCore
		{
			get
			{
				dbPacket result = base.ConfigCore;
				// The key is stored only as EncryptedPassword; no plain Password value is written.
				result.Value("EncryptedPassword", null, Utility.EncryptAes(textBoxPassword.Text, EncryptionKey));
				return result;
			}
			set
			{
				if (value != null)
				{
					// An empty decryption result falls back to the plain Password value.
					textBoxPassword.Text = Utility.DecryptAes(value.Value("EncryptedPassword", null).ToString(), EncryptionKey);
					if (string.IsNullOrEmpty(textBoxPassword.Text))
					{
						// *** don't remove ***: for backward compatibility
						textBoxPassword.Text = value.Value("Password", null).ToString();
					}
				}
				else
				{
					textBoxPassword.Text = "";
				}
				base.ConfigCore = value;
			}
		}

		public override void Test()
		{
			try
			{
				// Without a key, the check stops here and no request is sent.
				if (string.IsNullOrEmpty(textBoxPassword.Text))
				{
					Utility.LocalizedMessageBox("Please enter your API key.", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				RestClient client = new RestClient(Settings.Default.HubspotApiUrl);
				// As a default query parameter, hapikey is attached to every request this client
				// sends.
				client.AddDefaultQueryParameter("hapikey", textBoxPassword.Text);

				RestRequest request = new RestRequest("integrations/v1/me");
				// If the body is not JSON, Parse throws and the catch below reports it.
				JObject result = JObject.Parse(client.Execute(request).Content);

				string error = Hubspot.GetErrorMessage(result);
				// Success needs both an absent error status and a non-empty portalId in the
				// response.
				if (string.IsNullOrEmpty(error))
				{
					string portalId = Convert.ToString(result["portalId"]);
					if (!string.IsNullOrEmpty(portalId))
					{
						Utility.LocalizedMessageBox("Test succeeded! Portal id: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Information, portalId);
					}
					else
					{
						Utility.LocalizedMessageBox("Test failed. No portal id. Result:\r\n<1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, result.ToString());
					}
				}
				else
				{
					Utility.LocalizedMessageBox("Test failed.\r\n<1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, error);
				}
			}
			catch (Exception ex)
			{
				Utility.LocalizedMessageBox("Test failed.\r\nError: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, ex.Message);
			}
		}

		private void ConfigHubspot_Layout(object sender, LayoutEventArgs e)
		{
			if (Translated)
			{
				// With RightmostLabel 60 and a width of 310, the box gets left 68 and width 242;
				// in right-to-left mode left is 0.
				int left = this.RightmostLabel + 8;
				int width = this.Width - left;
				if (Utility.Trans.RightToLeft == RightToLeft.Yes)
				{
					left = 0;
				}

				textBoxPassword.Left = left;
				textBoxPassword.Width = width;
			}
		}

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
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
			this.textBoxPassword.Location = new System.Drawing.Point(88, 0);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(222, 23);
			this.textBoxPassword.TabIndex = 5;
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(0, 3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 15);
			this.label3.TabIndex = 4;
			this.label3.Text = "API Key:";
			// 
			// ConfigHubspot
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.label3);
			this.Name = "ConfigHubspot";
			this.RightmostLabel = 60;
			this.Size = new System.Drawing.Size(310, 23);
			this.Layout += new LayoutEventHandler(this.ConfigHubspot_Layout);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
