/*
 * A settings panel for the Autotask add-in that edits the service URL, user name, password and the
 * Autotask.Entities types to include, and converts them to and from an addinconfig packet through
 * the Config property. SetValues and GetValues wrap Config for the host, and Test checks the
 * entered credentials against the service. label_Resize and cfgAutotask_Layout line the inputs up
 * after the widest label. Entity list positions stand for enum values, so checked items are read
 * and written by index.
 */
using Addins.AutotaskAPI;
using System;
using System.Windows.Forms;
using UCClient;

namespace Addins
{
	public partial class cfgAutotask : UserControl
	{
		/// <summary>
		/// Right edge of the widest label seen so far; it stays zero until a label resizes, which
		/// leaves the designer layout untouched.
		/// </summary>
		int widestLabel;

		public cfgAutotask()
		{
			InitializeComponent();

			checkedListBoxEntities.Items.Clear();
			// Items follow Enum.GetNames order and show translated names with underscores as
			// spaces, so item i is the entity whose value is i only when the enum values run 0, 1,
			// 2 in that order.
			foreach (string s in Enum.GetNames(typeof(Autotask.Entities))) checkedListBoxEntities.Items.Add(addinsBase.trans.Translate(s.Replace("_", " ")));
		}

		public void SetValues(dbPacket cfg)
		{
			if (cfg != null && cfg.Valid())
			{
				dbPacket config = cfg.get_SubPacket("addinconfig", false);
				// A packet without an addinconfig child is taken as the settings themselves.
				if (config.OuterXml == "") config = cfg;
				Config = config;
			}
			else Config = null;
		}

		public dbPacket GetValues()
		{
			// Wraps the settings packet in an xml element.
			dbPacket config = new dbPacket("xml");
			config.Append(Config);
			return config;
		}

		public void Test()
		{
			// where names the current step, so a failure message says which step failed.
			string where = "initialize web services";
			try
			{
				AutotaskAPI.ATWS atws = new ATWS();
				where = "get zone info for user: '" + textBoxUsername.Text + "'";
				// The user name first selects the zone; a nonzero ErrorCode ends the test there.
				Addins.AutotaskAPI.ATWSZoneInfo info = atws.getZoneInfo(textBoxUsername.Text);
				if (info.ErrorCode != 0)
				{
					Utility.LocalizedMessageBox("Test failed. Could not '<1>'.\r\nError <2>", "Autotask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, where, info.ErrorCode.ToString());
					return;
				}
				where = "get service version";
				// Later calls go to the zone's URL with Basic credentials from the text boxes, and
				// a successful GetWsdlVersion call shows that the login works.
				atws.Url = info.URL;
				System.Net.CredentialCache c = new System.Net.CredentialCache();
				c.Add(new Uri(atws.Url), "Basic", new System.Net.NetworkCredential(textBoxUsername.Text, textBoxPassword.Text));
				atws.Credentials = c;
				string version = atws.GetWsdlVersion();
				Utility.LocalizedMessageBox("Test succeeded! Version '<1>' of CI <2>", "Autotask", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, version, info.CI.ToString() + " ('" + info.DataBaseType + "')");
			}
			catch (Exception e)
			{
				Utility.LocalizedMessageBox("Test failed. Could not '<1>'.\r\nException: <2>", "Autotask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, where, e.Message);
			}
		}

		public dbPacket Config
		{
			get
			{
				dbPacket packet = new dbPacket("addinconfig");

				packet["Username"] = textBoxUsername.Text;
				// Only the encrypted password is saved, under the key Autotask, and Password is
				// written empty.
				packet["Password"] = "";
				packet["EncryptedPassword"] = Helper.EncryptAES(System.Text.Encoding.UTF8.GetBytes(textBoxPassword.Text), "Autotask");
				packet["Url"] = textBoxUrl.Text;

				dbPacket entities = new dbPacket("entities", "");
				Autotask.Entities type = Autotask.Entities.Accounts;
				// Each checked index is turned back into the enum name whose value equals it and
				// added as a value of entities.
				foreach (int i in checkedListBoxEntities.CheckedIndices) entities.AppendValues(Enum.GetName(type.GetType(), i));
				packet.SubPackets.Add(entities);

				return packet;
			}
			set
			{
				if (value != null)
				{
					textBoxUsername.Text = value["Username", ""].ToString();
					textBoxPassword.Text = Helper.DecryptAES(value["EncryptedPassword", ""].ToString(), "Autotask");
					textBoxUrl.Text = value["Url", ""].ToString();

					// Settings without an entities list check every type, and so does a null
					// value.
					if (!value.HasSubPacket("entities"))
					{
						for (int i = 0; i < checkedListBoxEntities.Items.Count; i++) checkedListBoxEntities.SetItemChecked(i, true);
						return;
					}

					for (int i = 0; i < checkedListBoxEntities.Items.Count; i++) checkedListBoxEntities.SetItemChecked(i, false);
					dbPacket entities = value.get_SubPacket("entities", false);
					Type type = Autotask.Entities.Accounts.GetType();
					foreach (dbPacket entity in entities.SubPackets)
					{
						// IsDefined matches names exactly, and unknown names are ignored.
						if (Enum.IsDefined(type, entity.Name)) checkedListBoxEntities.SetItemChecked((int)Enum.Parse(type, entity.Name, true), true);
					}
				}
				else
				{
					textBoxUsername.Text = textBoxPassword.Text = textBoxUrl.Text = "";
					for (int i = 0; i < checkedListBoxEntities.Items.Count; i++) checkedListBoxEntities.SetItemChecked(i, true);
				}
			}
		}

		private void label_Resize(object sender, EventArgs e)
		{
			int width = ((Control)sender).Right;
			if (width > widestLabel) widestLabel = width;
		}

		private void cfgAutotask_Layout(object sender, LayoutEventArgs e)
		{
			if (widestLabel != 0)
			{
				// Inputs start 8 pixels right of the widest label and stretch to the right edge of
				// the control.
				checkedListBoxEntities.Left = textBoxUrl.Left = textBoxPassword.Left = textBoxUsername.Left = widestLabel + 8;
				checkedListBoxEntities.Width = textBoxUsername.Width = textBoxPassword.Width = textBoxUrl.Width = this.Width - textBoxUsername.Left;
			}
		}
	}
}
