namespace Addins
	{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using UCClient;

	/// <summary>
	/// The Adapt OnDemand page: the service Url, the logon (Username, Password kept encrypted,
	/// Domain, Profile, Locale). Test logs on with them.
	/// </summary>
	public class ConfigAdaptOnDemand : ConfigBase
		{
		/// <summary>
		/// The getter encrypts the password and the setter decrypts it with this key, so it has to
		/// stay the same for saved configurations to load.
		/// </summary>
		private const string Key = "<ENCRYPTION_KEY>";
		private readonly TextBox url = new TextBox(), username = new TextBox(), password = new TextBox { UseSystemPasswordChar = true },
			domain = new TextBox(), profile = new TextBox(), locale = new TextBox();

		public ConfigAdaptOnDemand()
			{
			EncryptionKey = Key;
			var y = 4;
			// Rows sit 26 pixels apart, starting at 4. After six rows y is 160, so the page is 164
			// high.
			foreach (var (label, box) in new[] { ("Url", url), ("Username", username), ("Password", password), ("Domain", domain), ("Profile", profile), ("Locale", locale) })
				{
				Controls.Add(new Label { Text = label, Left = 4, Top = y + 3, Width = 70 });
				box.Left = 78;
				box.Top = y;
				box.Width = 240;
				Controls.Add(box);
				y += 26;
				}
			// 74 is the label's Left of 4 plus its Width of 70.
			RightmostLabel = 74;
			Size = new Size(330, y + 4);
			}

		public override string AddinName => Properties.Resources.AdaptOnDemand_Name;

		public override Icon AddinIcon => Properties.Resources.Adapt32;

		public override dbPacket ConfigCore
			{
			get
				{
				var config = base.ConfigCore;
				config["Url"] = url.Text;
				config["Username"] = username.Text;
				config["EncryptedPassword"] = Utility.EncryptAes(password.Text, EncryptionKey);
				config["Domain"] = domain.Text;
				config["Profile"] = profile.Text;
				config["Locale"] = locale.Text;
				return config;
				}
			set
				{
				url.Text = value?["Url"].ToString() ?? "";
				username.Text = value?["Username"].ToString() ?? "";
				// If the decrypted password is empty, the plain Password entry is used instead, so
				// a configuration holding only that entry still fills the box.
				password.Text = value == null ? "" : Utility.DecryptAes(value["EncryptedPassword"].ToString(), EncryptionKey);
				if (value != null && password.Text.Length == 0)
					password.Text = value["Password"].ToString();
				domain.Text = value?["Domain"].ToString() ?? "";
				profile.Text = value?["Profile"].ToString() ?? "";
				locale.Text = value?["Locale"].ToString() ?? "";
				base.ConfigCore = value;
				}
			}

		public override void Test()
			{
			try
				{
				// Test uses the current box contents, not the saved configuration, and disposes
				// the client before showing the result.
				using (var client = new AdaptSoapClient(url.Text))
					client.Logon(username.Text, password.Text, domain.Text, profile.Text, locale.Text);
				Utility.LocalizedMessageBox("Test succeeded!", AddinName);
				}
			catch (Exception e)
				{
				Utility.LocalizedMessageBox("Test failed.\r\nError: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, e.Message);
				}
			}
		}
	}
