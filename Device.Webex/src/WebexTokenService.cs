/*
 * Supplies Webex access tokens to WebexClient. It prefers the token saved under Login.AccessToken
 * in preferences and otherwise runs the branded OAuth form. A token is saved only when WebexClient
 * calls StoreToken after a successful request.
 */
using System.Threading.Tasks;
using Device.Webex.Client;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Utils;

namespace Device.Webex {
public class WebexTokenService : WebexClient.ITokenService {
    public const string Tag = nameof(Webex);
    private readonly AsyncLock _overlappingLock = new AsyncLock();

    /// <summary>
    /// Reads the saved value on each access, so it reflects the latest StoreToken.
    /// </summary>
    public AccessToken AccessToken => AccessToken.Permanent(Preferences.Default.GetString("Login.AccessToken", Tag));

    /// <summary>
    /// When true, ObtainToken skips the saved token, just as a refresh does.
    /// </summary>
    public bool Force { get; set; }

    public async Task<AccessToken> ObtainToken(bool isRefreshing) {
        // Serializes callers, so only one OAuth form is open at a time.
        using (await _overlappingLock.LockAsync()) {
            // Return saved token if found
            var accessToken = Preferences.Default.GetString("Login.AccessToken", Tag);
            if (!isRefreshing && !Force && !accessToken.IsNullOrEmpty()) {
                return AccessToken.Permanent(accessToken);
            }

            var oauthParams = OAuthParams.FromBranding();
            var result = await OAuthProvider.Default.PerformOAuthWithForm(oauthParams);
            // A null result ends the login with a user-facing message.
            if (result == null) {
                throw new UserFriendlyException("Failed to perform login");
            }

            return AccessToken.FromOAuthResult(result);
        }
    }

    public Task StoreToken(AccessToken token) {
        Preferences.Default.SetString("Login.AccessToken", token.Value, Tag);
        return Task.CompletedTask;
    }
}
}
