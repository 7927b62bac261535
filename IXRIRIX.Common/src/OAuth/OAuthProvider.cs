using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;
using Newtonsoft.Json;

namespace IXRIRIX.Common.OAuth
{
    /// <summary>
    /// The OAuth 2 client settings of the branding (OAuth*String keys).
    /// </summary>
    public class OAuthParams
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string AuthorizeUri { get; set; }
        public string TokenUri { get; set; }
        public string RedirectUri { get; set; }
        public string[] Scopes { get; set; }
        public string GrantType { get; set; }
        public string ResponseType { get; set; }
        public string ResponseMode { get; set; }

        /// <summary>
        /// Reads the OAuth settings of the current branding. Scopes default to an empty array.
        /// GrantType defaults to "authorization_code" and ResponseType to "code" when their keys
        /// are absent.
        /// </summary>
        public static OAuthParams FromBranding()
        {
            var b = Branding.Branding.Current;
            return new OAuthParams
            {
                ClientId = b.GetString("OAuthClientIdString"),
                ClientSecret = b.GetString("OAuthClientSecretString"),
                AuthorizeUri = b.GetString("OAuthAuthorizeUrlString"),
                TokenUri = b.GetString("OAuthTokenUrlString"),
                RedirectUri = b.GetString("OAuthRedirectUrlString"),
                Scopes = LazyBrandingValue.Optional("OAuthScopeStringArray", new string[0]).Value,
                GrantType = b.TryGetStringOrDefault("OAuthGrantTypeString", "authorization_code"),
                ResponseType = b.TryGetStringOrDefault("OAuthResponseTypeString", "code"),
                ResponseMode = b.GetString("OAuthResponseModeString"),
            };
        }
    }

    /// <summary>
    /// The token endpoint's answer.
    /// </summary>
    public class OAuthResult
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>Seconds the access token lives; 0 when the server gave none.</summary>
        [JsonProperty("expires_in")]
        public long ExpiresIn { get; set; }
    }

    public class OAuthException : Exception
    {
        public OAuthException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Signs the user in with OAuth 2. The platform supplies the sign-in form
    /// (<see cref="PerformOAuthWithForm"/>); the token requests are common.
    /// </summary>
    public abstract class OAuthProvider
    {
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        public static OAuthProvider Default { get; private set; }

        public static void Initialize(OAuthProvider provider)
        {
            Default = provider;
        }

        /// <summary>
        /// Lets the user sign in at the authorization server and returns the tokens; null when the
        /// user gave up.
        /// </summary>
        public abstract Task<OAuthResult> PerformOAuthWithForm(OAuthParams p);

        /// <summary>
        /// RequestToken adds client_id and client_secret, so only the refresh grant fields are set
        /// here.
        /// </summary>
        public virtual Task<OAuthResult> RefreshToken(OAuthParams p, string refreshToken)
        {
            return RequestToken(p, new Dictionary<string, string>
            {
                ["grant_type"] = "refresh_token",
                ["refresh_token"] = refreshToken,
            });
        }

        /// <summary>The address the form opens: the authorize URI with the client's query.</summary>
        protected virtual string BuildAuthorizeUri(OAuthParams p, string state)
        {
            // A null value leaves its parameter out of the query entirely. Scopes are
            // space-joined, so ["openid", "email"] is sent as scope=openid%20email.
            var q = new Dictionary<string, string>
            {
                ["client_id"] = p.ClientId,
                ["response_type"] = p.ResponseType ?? "code",
                ["redirect_uri"] = p.RedirectUri,
                ["scope"] = p.Scopes == null || p.Scopes.Length == 0 ? null : string.Join(" ", p.Scopes),
                ["response_mode"] = p.ResponseMode,
                ["state"] = state,
            };
            var query = string.Join("&", q.Where(kv => kv.Value != null).Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value)));
            // An authorize URI that already has a query keeps it. For example,
            // "…/authorize?tenant=a" gets "&client_id=…" appended.
            return p.AuthorizeUri + (p.AuthorizeUri.Contains("?") ? "&" : "?") + query;
        }

        /// <summary>Trades the code the authorize step returned for tokens.</summary>
        protected virtual Task<OAuthResult> ExchangeCode(OAuthParams p, string code)
        {
            // redirect_uri must equal the one sent with the authorize request, or the token
            // endpoint rejects the code.
            return RequestToken(p, new Dictionary<string, string>
            {
                ["grant_type"] = p.GrantType ?? "authorization_code",
                ["code"] = code,
                ["redirect_uri"] = p.RedirectUri,
            });
        }

        protected async Task<OAuthResult> RequestToken(OAuthParams p, Dictionary<string, string> form)
        {
            // The client credentials go in the form body and overwrite any same-named entries the
            // caller passed.
            if (p.ClientId != null) form["client_id"] = p.ClientId;
            if (p.ClientSecret != null) form["client_secret"] = p.ClientSecret;
            using (var client = HttpClientFactory.Default.CreateHttpClient())
            using (var response = await client.PostAsync(p.TokenUri, new FormUrlEncodedContent(form.Where(kv => kv.Value != null))).ConfigureAwait(false))
            {
                // The body is read before the status check so that a failure message carries the
                // server's own error text.
                var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    throw new OAuthException($"Token request failed ({(int)response.StatusCode}): {text}");
                // A reply without expires_in leaves ExpiresIn at 0. Missing tokens stay null.
                return JsonConvert.DeserializeObject<OAuthResult>(text);
            }
        }
    }
}
