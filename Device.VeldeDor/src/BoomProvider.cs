/*
 * Supplies login credentials for the Boom service. It obtains an OAuth access token, then
 * exchanges it at the branding's userinfo endpoint for the portal web login and password.
 * ProvideCredentials runs the token flow through OAuthFlow and passes the resulting token value to
 * GetUserInfo, which reuses one HTTP client per provider instance. An older token routine reads
 * and writes tokens kept in preferences under the Boom tag. Password changes are not supported.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Device.VeldeDor.Client.RestDTO;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Utils;

namespace Device.VeldeDor
{
    public class BoomProvider : ICredentialsProvider
    {
        /// <summary>
        /// Preference scope for stored tokens, used by both the OAuthFlow call and the older token
        /// routine.
        /// </summary>
        public const string Tag = "Boom";

        public string Id => "BoomProvider";

        private HttpClient _httpClient = HttpClientFactory.Default.CreateHttpClient();

        public async Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, bool auto)
        {
            Logger.Trace($"creds:{creds}, auto:{auto}");

            // The callback decodes the access token as a JWT and pairs it with its username claim.
            var res = await OAuthFlow.ExecuteWithOAuthTokenFromPreferences<(AccessToken AccessToken, string Username)>(
                accessToken =>
                {
                    var jwtToken = JwtUtils.Parse(accessToken.Value);
                    var username = jwtToken.Payload["username"].ToString();

                    return Task.FromResult((AccessToken: accessToken, Username: username));
                },
                OAuthParams.FromBranding(),
                Tag,
                true);

            // Userinfo is requested with the raw token value, so the OAuth flow must finish first.
            var portalCredentials = await GetUserInfo(res.AccessToken.Value);

            return new LoginCredentials
            {
                Username = portalCredentials.Credentials.WebLogin, //act as end user logging in portal and activates boom service
                Server = creds.Server, // branding portal server uri
                Password = portalCredentials.Credentials.WebPassword,
                PartnerId = creds.PartnerId,
                AccessToken = res.AccessToken,
            };
        }

        private async Task<UserInfoDto> GetUserInfo(string accessToken)
        {
            // Keeps only the leading part of the token URI and replaces its path with the userinfo
            // path, so userinfo is requested from the same host as the token endpoint.
            var builder = new UriBuilder(new Uri(OAuthParams.FromBranding().TokenUri).GetLeftPart());
            builder.Path = "/oauth/userinfo";

            return await _httpClient.GetForResultAs<UserInfoDto>(
                builder.ToString(),
                DictionaryUtils.CreateDictionaryAndAdd("Authorization", $"Bearer {accessToken}"));
        }

        #region Obsolete

        /// <summary>
        /// Runs the callback with the stored token, falling back to a refresh and then to
        /// interactive form login. An HTTP error, when a refresh token exists, triggers one refresh
        /// and retry. A failing refresh is logged and falls through to the form. Any non-HTTP error
        /// is rethrown unchanged.
        /// </summary>
        [Obsolete("Review and use OAuthFlow instead")]
        private async Task<T> ExecuteWithAccessToken<T>(
            System.Func<AccessToken, Task<T>> callback,
            bool forceOAuth = false)
        {
            // The expiry is set to the maximum date, so a stale token is only detected when the
            // callback fails with an HTTP error.
            var accessToken = new AccessToken(
                IXRIRIX.Common.Preferences.Preferences.Default.GetString("Login.AccessToken", Tag),
                IXRIRIX.Common.Preferences.Preferences.Default.GetString("Login.RefreshToken", Tag),
                DateTime.MaxValue);

            var oauthParams = OAuthParams.FromBranding();

            var accessTokenValueIsNull = accessToken.Value.IsNullOrEmpty();

            if (!accessTokenValueIsNull)
            {
                try
                {
                    return await callback(accessToken);
                }
                catch (Exception ex)
                {
                    if (!(ex is IXRIRIX.Common.Exceptions.HttpResponseException))
                        throw;

                    //try refreshing the token on an http error if we are able to refresh
                    if (!accessToken.RefreshToken.IsNullOrEmpty())
                    {
                        try
                        {
                            accessToken = AccessToken.FromOAuthResult(await OAuthProvider.Default.RefreshToken(oauthParams, accessToken.RefreshToken));
                            var ret = await callback(accessToken);

                            // New tokens are saved only after the retried callback succeeds, so a
                            // failing retry leaves the old stored tokens in place.
                            IXRIRIX.Common.Preferences.Preferences.Default.SetString("Login.AccessToken", accessToken.Value, Tag);
                            IXRIRIX.Common.Preferences.Preferences.Default.SetString("Login.RefreshToken", accessToken.RefreshToken, Tag);
                            return ret;
                        }
                        catch (Exception e)
                        {
                            Logger.Exception(e);
                        }
                    }
                }
            }

            var oauth = await OAuthProvider.Default.PerformOAuthWithForm(oauthParams);

            if (oauth == null)
                throw new IXRIRIX.Common.Exceptions.UserFriendlyException("Failed to perform login");

            accessToken = AccessToken.FromOAuthResult(oauth);
            var result = await callback(accessToken);

            // Tokens are stored only after the callback returns; if it throws, nothing is saved.
            IXRIRIX.Common.Preferences.Preferences.Default.SetString("Login.AccessToken", oauth.AccessToken, Tag);
            IXRIRIX.Common.Preferences.Preferences.Default.SetString("Login.RefreshToken", oauth.RefreshToken, Tag);

            return result;
        }

        #endregion

        public Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
        {
            throw new NotSupportedException();
        }
    }
}
