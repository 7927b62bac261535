namespace Addins
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using UCClient;

	/// <summary>
	/// The SuperOffice Online page: the environment, the entities, and "Authorize", which signs
	/// in through OAuth and keeps the session under ConfigId. Test connects with it.
	/// </summary>
	public class ConfigSuperOfficeWeb : ConfigBase
	{
		private readonly ComboBox environment = new ComboBox { Left = 78, Top = 4, Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly Button authorize = new Button { Left = 78, Top = 32, Width = 160, Text = "Authorize" };
		private readonly Label state = new Label { Left = 244, Top = 36, Width = 120 };
		/// <summary>
		/// Guid.Empty means no session. It is saved as an empty ConfigId and shown as Not
		/// authorized.
		/// </summary>
		private Guid configId = Guid.Empty;

		public ConfigSuperOfficeWeb()
		{
			Controls.Add(new Label { Text = "Environment", Left = 4, Top = 7, Width = 72 });
			// SelectedIndex is later cast straight to Environments, so this relies on the enum's
			// values being 0, 1, 2 in the order GetNames lists them. An enum with no members makes
			// the next line throw.
			environment.Items.AddRange(Enum.GetNames(typeof(SuperOfficeOnline.Environments)));
			environment.SelectedIndex = 0;
			Controls.Add(environment);
			Controls.Add(authorize);
			Controls.Add(state);
			authorize.Click += (s, e) => Authorize();
			AddEntities(SuperOfficeOnline.Entity.Companies);
			RightmostLabel = 76;
			Size = new Size(370, 150);
		}

		public override string AddinName => Properties.Resources.SuperOfficeOnline_Name;

		public override Icon AddinIcon => Properties.Resources.SuperOfficeOnline;

		public override dbPacket ConfigCore
		{
			get
			{
				var config = base.ConfigCore;
				config["Environment"] = environment.SelectedIndex;
				config["ConfigId"] = configId == Guid.Empty ? "" : configId.ToString();
				return config;
			}
			set
			{
				// A null packet, a non-number or an index outside the list all select entry 0. For
				// example, a stored 7 with three entries gives 0.
				environment.SelectedIndex = int.TryParse(value?["Environment", "0"].ToString(), out var i) && i >= 0 && i < environment.Items.Count ? i : 0;
				configId = Guid.TryParse(value?["ConfigId"].ToString(), out var id) ? id : Guid.Empty;
				state.Text = Utility.Trans.Translate(configId == Guid.Empty ? "Not authorized" : "Authorized");
				base.ConfigCore = value;
			}
		}

		private void Authorize()
		{
			try
			{
				var oauth = SuperOfficeOnline.createOAuthClient((SuperOfficeOnline.Environments)environment.SelectedIndex, this);
				oauth.Authorize();
				// Without an authorization code nothing is exchanged for a token, and configId
				// keeps its earlier value.
				if (string.IsNullOrEmpty(oauth.AuthorizationCode))
				{
					state.Text = Utility.Trans.Translate("Not authorized");
					return;
				}
				// configId is taken only after GetAccessToken returns. If that call throws, the
				// earlier configId stays.
				oauth.GetAccessToken();
				configId = oauth.ConfigId;
				state.Text = Utility.Trans.Translate("Authorized");
			}
			catch (Exception e)
			{
				Utility.LocalizedMessageBox("Could not authorize: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, e.Message);
			}
		}

		public override void Test()
		{
			try
			{
				var oauth = SuperOfficeOnline.createOAuthClient((SuperOfficeOnline.Environments)environment.SelectedIndex, this);
				// This reads the configId field, so a session from Authorize is tested before the
				// configuration is saved. If no session exists, Load receives Guid.Empty.
				oauth.Load(configId);
				SuperOfficeOnline.createClient(oauth);
				Utility.LocalizedMessageBox("Test succeeded!", AddinName);
			}
			catch (Exception e)
			{
				Utility.LocalizedMessageBox("Test failed.\r\nError: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, e.Message);
			}
		}
	}
}
