using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Addins
{
    /// <summary>The tokens an OAuth client holds.</summary>
    public class OAuthTokens
    {
        public string AccessToken { get; set; }

        public string AccessTokenType { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>When the access token runs out (UTC); MaxValue when the server gave no lifetime.</summary>
        public DateTime ExpiresAt { get; set; } = DateTime.MaxValue;
    }

    /// <summary>
    /// The OAuth 2 authorization-code flow of an add-in: Authorize shows the service's page
    /// (FormOAuth) and keeps the code and the other parameters of the redirect; GetAccessToken and
    /// RefreshAccessToken call the token endpoint. The tokens (and client id and secret) are kept
    /// per ConfigId, encrypted, in the user's application data, so Load(ConfigId) finds them again.
    /// </summary>
    public class OAuthClient
    {
        public Icon AddinIcon { get; set; }

        public string AddinName { get; set; }

        public string ClientId { get; set; } = "";

        public string ClientSecret { get; set; } = "";

        public string AuthorizationCode { get; set; }

        /// <summary>The authorization page; {0} is replaced by the client id, {1} by the redirect address.</summary>
        public Uri AuthorizeUrl { get; set; }

        public Uri TokenUrl { get; set; }

        public Uri RedirectUri { get; set; }

        public bool IncludeRedirectUriInRefresh { get; set; }

        /// <summary>Whether the sign-in page starts a new browser session.</summary>
        public bool QuitSession { get; set; }

        public IWin32Window Owner { get; set; }

        public Guid ConfigId { get; set; } = Guid.NewGuid();

        public NameValueCollection AuthorizationResultParams { get; private set; } = new NameValueCollection();

        public OAuthTokens OAuthTokens { get; private set; }

        private static string StoreFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UCClient", "OAuth");

        private string StoreFile => Path.Combine(StoreFolder, ConfigId.ToString("N") + ".dat");

        /// <summary>Takes the stored client and tokens of this configuration.</summary>
        public void Load(Guid configId)
        {
            ConfigId = configId;
            OAuthTokens = null;
            if (!File.Exists(StoreFile))
                return;
            var stored = JObject.Parse(Utility.DecryptAes(File.ReadAllText(StoreFile), "OAuth" + configId));
            ClientId = (string)stored["ClientId"] ?? ClientId;
            ClientSecret = (string)stored["ClientSecret"] ?? ClientSecret;
            if (stored["Tokens"] is JObject tokens)
                OAuthTokens = tokens.ToObject<OAuthTokens>();
        }

        /// <summary>Shows the authorization page; AuthorizationCode is set when the user gave permission.</summary>
        public void Authorize()
        {
            AuthorizationCode = null;
            using (var form = new FormOAuth())
            {
                form.AuthorizationUrl = new Uri(string.Format(AuthorizeUrl.OriginalString, HttpUtility.UrlEncode(ClientId), HttpUtility.UrlEncode(RedirectUri?.OriginalString ?? "")));
                form.QuitSession = QuitSession;
                form.Text = AddinName;
                if (AddinIcon != null)
                    form.Icon = AddinIcon;
                var result = Owner == null ? form.ShowDialog() : form.ShowDialog(Owner);
                AuthorizationResultParams = HttpUtility.ParseQueryString(form.Result ?? "");
                if (result == DialogResult.OK)
                    AuthorizationCode = AuthorizationResultParams["code"];
            }
        }

        /// <summary>Trades the authorization code for tokens.</summary>
        public JObject GetAccessToken()
        {
            var form = new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code",
                ["code"] = AuthorizationCode,
                ["redirect_uri"] = RedirectUri?.OriginalString,
            };
            return RequestTokens(form);
        }

        /// <summary>Gets a new access token with the refresh token.</summary>
        public JObject RefreshAccessToken()
        {
            if (string.IsNullOrEmpty(OAuthTokens?.RefreshToken))
                throw new AddinException("Not authorized");
            var form = new Dictionary<string, string>
            {
                ["grant_type"] = "refresh_token",
                ["refresh_token"] = OAuthTokens.RefreshToken,
            };
            if (IncludeRedirectUriInRefresh)
                form["redirect_uri"] = RedirectUri?.OriginalString;
            return RequestTokens(form);
        }

        /// <summary>Refreshes the access token when it has run out (or will within a minute).</summary>
        public void CheckAccessToken()
        {
            if (OAuthTokens == null)
                throw new AddinException("Not authorized");
            if (OAuthTokens.ExpiresAt <= DateTime.UtcNow.AddMinutes(1))
                RefreshAccessToken();
        }

        public void ClearTokens()
        {
            OAuthTokens = null;
            Save();
        }

        private JObject RequestTokens(Dictionary<string, string> form)
        {
            form["client_id"] = ClientId;
            form["client_secret"] = ClientSecret;
            var body = string.Join("&", form.Where(p => p.Value != null).Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value)));
            var request = (HttpWebRequest)WebRequest.Create(TokenUrl);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Accept = "application/json";
            var bytes = Encoding.UTF8.GetBytes(body);
            using (var s = request.GetRequestStream())
                s.Write(bytes, 0, bytes.Length);
            JObject answer;
            try
            {
                using (var response = request.GetResponse())
                    answer = JObject.Parse(Utility.GetWebResponseContent(response));
            }
            catch (WebException e) when (e.Response != null)
            {
                var text = Utility.GetWebResponseContent(e.Response);
                throw new AddinException("Token request failed: " + text, e);
            }
            if (answer["error"] != null)
                throw new AddinException((string)answer["error_description"] ?? (string)answer["error"]);
            var tokens = new OAuthTokens
            {
                AccessToken = (string)answer["access_token"],
                AccessTokenType = (string)answer["token_type"] ?? "Bearer",
                RefreshToken = (string)answer["refresh_token"] ?? OAuthTokens?.RefreshToken,
            };
            if (double.TryParse((string)answer["expires_in"], out var seconds))
                tokens.ExpiresAt = DateTime.UtcNow.AddSeconds(seconds);
            OAuthTokens = tokens;
            Save();
            return answer;
        }

        private void Save()
        {
            Directory.CreateDirectory(StoreFolder);
            var stored = new JObject
            {
                ["ClientId"] = ClientId,
                ["ClientSecret"] = ClientSecret,
                ["Tokens"] = OAuthTokens == null ? null : JObject.FromObject(OAuthTokens),
            };
            File.WriteAllText(StoreFile, Utility.EncryptAes(stored.ToString(), "OAuth" + ConfigId));
        }
    }
}
