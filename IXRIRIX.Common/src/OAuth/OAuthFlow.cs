using System;
using System.Threading.Tasks;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.OAuth
{
    /// <summary>
    /// Runs a request with the OAuth token kept in the preferences under a tag
    /// (Login.AccessToken / Login.RefreshToken), renewing it when the request fails with an HTTP error.
    /// </summary>
    public static class OAuthFlow
    {
        /// <summary>
        /// Calls <paramref name="callback"/> with the stored token. If there is none, or the callback
        /// fails with an HTTP error, the token is refreshed (when a refresh token is stored) or the
        /// sign-in form is shown, and the callback runs again with the new token. With
        /// <paramref name="saveTokens"/> the new tokens are stored once the callback succeeded.
        /// </summary>
        public static async Task<T> ExecuteWithOAuthTokenFromPreferences<T>(Func<AccessToken, Task<T>> callback, OAuthParams oauthParams, string tag, bool saveTokens)
        {
            var prefs = Preferences.Preferences.Default;
            var stored = prefs.GetString("Login.AccessToken", tag);
            var refreshToken = prefs.GetString("Login.RefreshToken", tag);
            if (!stored.IsNullOrEmpty())
            {
                try
                {
                    return await callback(new AccessToken(stored, refreshToken, (DateTime?)null));
                }
                catch (Exception ex) when (ex.FindException<HttpResponseException>() != null)
                {
                    if (!refreshToken.IsNullOrEmpty())
                    {
                        try
                        {
                            return await Run(callback, await OAuthProvider.Default.RefreshToken(oauthParams, refreshToken), tag, saveTokens);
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
                throw new UserFriendlyException("Failed to perform login");
            return await Run(callback, oauth, tag, saveTokens);
        }

        private static async Task<T> Run<T>(Func<AccessToken, Task<T>> callback, OAuthResult oauth, string tag, bool saveTokens)
        {
            var result = await callback(AccessToken.FromOAuthResult(oauth));
            if (saveTokens)
            {
                Preferences.Preferences.Default.SetString("Login.AccessToken", oauth.AccessToken, tag);
                Preferences.Preferences.Default.SetString("Login.RefreshToken", oauth.RefreshToken, tag);
            }
            return result;
        }
    }
}
