/*
 * A Windows Forms settings panel for the Zoho CRM add-in. Authorization runs an OAuth flow and
 * rebuilds the client for the region Zoho reports. It then swaps the code for tokens, keeps the
 * returned API host, and reads field settings for Accounts, Contacts and Leads to collect phone
 * and email field names. The ConfigCore getter writes these values with Version "2", and the
 * setter reads them back, reloads the stored OAuth config and checks the token. Older version 1
 * packets start authorization at once, and Test probes the API with the current token.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Addins
{
  public class ConfigZohoCrmV2 : ConfigBase
  {
    private String location;
    private OAuthClient auth;
    private string apiHost;
    private string phoneFields;
    private string emailFields;

    private System.ComponentModel.IContainer components = null;
    private Button buttonAuth;
    private Label tipAuth;

    public override string AddinName
    {
      get
      {
        return Properties.Resources.ZohoCrm_Name;
      }
    }

    public override Icon AddinIcon
    {
      get
      {
        return Properties.Resources.ZohoCrm;
      }
    }

    public ConfigZohoCrmV2()
    {
      InitializeComponent();
      EncryptionKey = "ZohoCrm";

      AddEntities(ZohoCrm.Entity.Accounts);

      // The client starts out for the US region until a stored config or an authorization result
      // gives the real location.
      auth = ZohoCrm.CreateOAuthClient("US");
    }

    public override UCClient.dbPacket ConfigCore
    {
      get
      {
        var config = base.ConfigCore;
        config["OAuthConfigId"] = auth.ConfigId;
        config["Location"] = location;
        config["ApiHost"] = apiHost;
        config["Version"] = "2";
        config["PhoneFields"] = phoneFields;
        config["EmailFields"] = emailFields;

        return config;
      }
      set
      {
        // If no config, then disable - don't try to Test!
        if (value != null && value.Valid())
        {
          // A packet that has no Version is read as version 1 through the "1" default given here.
          var version = value.Value("Version", "1").ToString();
          if (version.Equals("1"))
          {
            // migration
            // set authorize button text and auto-click if no config
            auth = ZohoCrm.CreateOAuthClient("US");
            // The handler is called directly, so loading an old packet opens the authorization
            // flow at once; base.ConfigCore is still set afterwards.
            buttonAuth_Click(this, EventArgs.Empty);
          }
          else
          {
            phoneFields = value.Value("PhoneFields", null).ToString();
            emailFields = value.Value("EmailFields", null).ToString();
            location = value.Value("Location", null).ToString();
            apiHost = value.Value("ApiHost", null).ToString();
            // The client is rebuilt for the stored location before Load, so the loaded OAuth
            // config applies to the regional client.
            auth = ZohoCrm.CreateOAuthClient(location);

            Guid oauthConfigId;
            if (Guid.TryParse(value.Value("OAuthConfigId", null).ToString(), out oauthConfigId))
            {
              auth.Load(oauthConfigId);
            }
            // ClientID and ClientSecret in the packet override the loaded values; without them the
            // client keeps its current values.
            auth.ClientId = value.Value("ClientID", auth.ClientId).ToString();
            auth.ClientSecret = value.Value("ClientSecret", auth.ClientSecret).ToString();

            try
            {
              auth.CheckAccessToken();
              if (auth.OAuthTokens != null && !String.IsNullOrEmpty(auth.OAuthTokens.AccessToken))
              {
                tipAuth.Text = Utility.Trans.Translate("Authorized");
              }
            }
            catch (Exception e)
            {
              // A token check failure is only logged and the tokens cleared; it does not stop the
              // packet from being applied below.
              Utility.DebugLog("ConfigZohoPB", $"Exception checking oauth access token: {e}");
              auth.ClearTokens();
            }
          }
        }
        else
        {
          tipAuth.Text = Utility.Trans.Translate("Not authorized");
        }
        // This runs in every branch, after this class's own fields have been set.
        base.ConfigCore = value;
      }
    }

    public override void Test()
    {
      try
      {
        // Both a token and apiHost are needed, and apiHost is only set by authorization or by a
        // stored config.
        if (auth.OAuthTokens == null || string.IsNullOrEmpty(apiHost)) throw new AddinException(Utility.Trans.Translate("Not authorized"));
        // Reading the Calls field settings serves as the probe, and only HTTP 200 counts as
        // success.
        using (var response = Utility.GetWebResponse(new Uri($"{apiHost}/crm/v2/settings/fields?module=Calls"), headers: new[] { new KeyValuePair<String, String>("Authorization", "Zoho-oauthtoken " + auth.OAuthTokens.AccessToken) }))
        {
          if (System.Net.HttpStatusCode.OK == response.StatusCode)
          {
            Utility.LocalizedMessageBox("Test succeeded!", AddinName);
          }
          else
          {
            Utility.LocalizedMessageBox("Test failed.\r\n<1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, response.StatusDescription);
          }
        }
      }
      catch (Exception e)
      {
        Utility.LocalizedMessageBox("Test failed.\r\nError: <1>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, e.Message);
      }
    }

    private void ConfigZohoCrm_Layout(object sender, LayoutEventArgs e)
    {
      if (Translated)
      {
        // With RightmostLabel 133 and Width 310: leftmost is 141 and maxWidth 169, the label is
        // 169-87-8 = 74 wide, and the button starts at 223. In right-to-left mode only the left
        // edge moves to 0; maxWidth is still taken from the original offset.
        int leftmost = RightmostLabel + 8;
        int maxWidth = Width - leftmost;
        if (Utility.Trans.RightToLeft == RightToLeft.Yes)
        {
          leftmost = 0;
        }

        tipAuth.Left = leftmost;
        tipAuth.Width = maxWidth - buttonAuth.Width - 8;
        buttonAuth.Left = tipAuth.Right + 8;
      }
    }

    private void buttonAuth_Click(object sender, EventArgs e)
    {
      // stage names the current step so the error message can say which step failed.
      string stage = "authorize";
      try
      {
        auth.Authorize();
        if (String.IsNullOrEmpty(auth.AuthorizationCode))
        {
          stage = "fail";
          tipAuth.Text = Utility.Trans.Translate("Not authorized");
          Utility.LocalizedMessageBox("Did not receive permission to connect to Zoho.", AddinName);
          return;
        }

        stage = "get location";
        // If the authorization result gives no location, "us" is used.
        location = auth.AuthorizationResultParams["location"] ?? "us";
        
        stage = "configure localized OAuth client";
        var configId = auth.ConfigId;
        var code = auth.AuthorizationCode;
        // The regional client starts empty, so the config id and authorization code are carried
        // over from the generic one.
        auth = ZohoCrm.CreateOAuthClient(location);
        auth.ConfigId = configId;      // get clientid, clientsecret from this
        auth.AuthorizationCode = code; // get access code from this

        stage = "get access token";
        var get = auth.GetAccessToken();
        // api_domain becomes the base URL for the field queries here, for Test, and for saved
        // configs.
        apiHost = get["api_domain"]?.ToString();
        tipAuth.Text = Utility.Trans.Translate("Authorized");

        var phone = new System.Text.StringBuilder();
        var email = new System.Text.StringBuilder();
        // Each module adds comma-terminated API names followed by ";", so each string holds three
        // segments in the order Accounts, Contacts, Leads, for example "Phone,Mobile,;Phone,;;".
        foreach (var module in new[] { "Accounts", "Contacts", "Leads" })
        {
          try
          {
            var response = Utility.GetWebResponse(new Uri($"{apiHost}/crm/v2/settings/fields?module={module}"), headers: new[] { new KeyValuePair<String, String>("Authorization", "Zoho-oauthtoken " + auth.OAuthTokens.AccessToken) });
            var data = JObject.Parse(Utility.GetWebResponseContent(response));
            foreach (var field in data["fields"])
            {
              if (field["data_type"].ToString() == "phone")
              {
                phone.Append(field["api_name"]);
                phone.Append(",");
              }
              else if (field["data_type"].ToString() == "email")
              {
                email.Append(field["api_name"]);
                email.Append(",");
              }
            }
          }
          catch (Exception x)
          {
            Utility.DebugLog("ZohoCrm", $"Cannot get fields for module: {module}. Exception: {x}");
          }
          // The separator is added even when a module's request fails, so the segment positions
          // stay aligned.
          phone.Append(";");
          email.Append(";");
        }
        this.phoneFields = phone.ToString();
        this.emailFields = email.ToString();
      }
      catch (Exception x)
      {
        tipAuth.Text = Utility.Trans.Translate("Not authorized");
        Utility.DebugLog("ConfigZohoCrm", stage + " exception: " + x);
        Utility.LocalizedMessageBox("Could not <1>: <2>", AddinName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, stage, x.Message);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The designer positions match the layout handler's result for the default 310-pixel width.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonAuth = new Button();
      this.tipAuth = new Label();
      this.SuspendLayout();
      // 
      // buttonAuth
      // 
      this.buttonAuth.Location = new Point(223, 0);
      this.buttonAuth.Name = "buttonAuth";
      this.buttonAuth.Size = new Size(87, 27);
      this.buttonAuth.TabIndex = 1;
      this.buttonAuth.Text = "Authorize...";
      this.buttonAuth.UseVisualStyleBackColor = true;
      this.buttonAuth.Click += new EventHandler(this.buttonAuth_Click);
      // 
      // tipAuth
      // 
      this.tipAuth.AutoEllipsis = true;
      this.tipAuth.Location = new Point(0, 6);
      this.tipAuth.Name = "tipAuth";
      this.tipAuth.Size = new Size(217, 15);
      this.tipAuth.TabIndex = 2;
      this.tipAuth.Text = "(not authorized)";
      // 
      // ConfigZohoCrm
      // 
      this.AutoScaleDimensions = new SizeF(7F, 15F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.Transparent;
      this.Controls.Add(this.tipAuth);
      this.Controls.Add(this.buttonAuth);
      this.Name = "ConfigZohoCrm";
      this.RightmostLabel = 133;
      this.Size = new Size(310, 27);
      this.Layout += new LayoutEventHandler(this.ConfigZohoCrm_Layout);
      this.ResumeLayout(false);
    }
  }
}
