/*
 * Signs a user in to Webex and turns the Webex profile into login credentials, a user profile and
 * a single device profile. ProvideCredentials fetches the profile through WebexClient, which runs
 * the token service's saved-token or OAuth flow, and then looks up the XSI actions endpoint to use
 * as the server. The profile is cached by its first email, which becomes the username, so later
 * profile calls for that username skip the network. _overlappingLock serializes login and
 * user-profile lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Device.Webex.Client;
using Device.Webex.Client.DTO;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Utils;

namespace Device.Webex {
public class WebexProvider : ICredentialsProvider, IProfileProvider {
    /// <summary>
    /// Shared with _webexClient, so setting Force here changes how the client's next request
    /// obtains its token.
    /// </summary>
    private readonly WebexTokenService _tokenService = new WebexTokenService();
    private readonly WebexClient _webexClient;
    public const string Tag = nameof(Webex);
    /// <summary>
    /// Keyed by the profile's first email, the same value that ProvideCredentials returns as
    /// Username.
    /// </summary>
    private Dictionary<string, ProfileDto> _meCache = new Dictionary<string, ProfileDto>();
    private readonly AsyncLock _overlappingLock = new AsyncLock();

    public WebexProvider() {
        _webexClient = new WebexClient(_tokenService, Branding.Current.TryGetStringOrDefault("WebexApiUrlString", WebexClient.DefaultUrl));
    }

    #region ICredentialsProvider implementation

    public string Id => nameof(WebexProvider);

    public async Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, bool auto) {
        Logger.Trace($"{nameof(creds)}: {creds}");
        using (await _overlappingLock.LockAsync()) {
            // A manual login (auto false) sets Force, so ObtainToken ignores the saved token and
            // runs OAuth; Force is reset right after GetMe so later calls reuse the stored token.
            _tokenService.Force = !auto;
            var profile = await _webexClient.GetMe();
            _tokenService.Force = false;

            string xsi = null;
            try {
                var listOfOrganizationsDto = await _webexClient.GetOrganizations(true);
                // First throws on an empty list, and any failure here is only logged, which leaves
                // Server null.
                xsi = listOfOrganizationsDto.Items.First().XsiActionsEndpoint;
            } catch {
                Logger.Warning("No XSI");
            }

            var email = profile.Emails[0];
            _meCache[email] = profile;
            // AccessToken is read back from preferences, where StoreToken saved it after GetMe
            // succeeded.
            return new LoginCredentials {
                Server = xsi,
                Username = email,
                PartnerId = creds.PartnerId,
                AccessToken = _tokenService.AccessToken
            };
        }
    }

    #endregion

    #region IDisposable implementation

    public void Dispose() {
        _webexClient.Dispose();
    }

    #endregion

    public async Task<UserProfile> GetUserProfile(LoginCredentials credentials) {
        using (await _overlappingLock.LockAsync()) {
            // On a cache miss, the fresh profile is cached under its own first email, which may
            // differ from credentials.Username.
            if (!_meCache.TryGetValue(credentials.Username, out var me)) {
                me = await _webexClient.GetMe();
                _meCache[me.Emails[0]] = me;
            }

            var tel = me.PhoneNumbers?.FirstOrDefault()?.Value ?? "";
            // ExternalTel keeps a tel that starts with + and otherwise adds the branding country
            // code, by default +1; 5551234 becomes +15551234, and an empty tel becomes +1.
            return new UserProfile {
                Email = me.Emails.FirstOrDefault(),
                Name = me.DisplayName,
                InternalTel = tel,
                ExternalTel = tel.StartsWith("+") ? tel : Branding.Current.TryGetStringOrDefault("GeneralDefaultCountryCodeString", "+1") + tel,
                UserId = credentials.Username
            };
        }
    }

    public async Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials) {
        // Same cache lookup as GetUserProfile but without taking _overlappingLock; Extension stays
        // null when there is no phone number.
        if (!_meCache.TryGetValue(credentials.Username, out var me)) {
            me = await _webexClient.GetMe();
            _meCache[me.Emails[0]] = me;
        }

        // The device profile uses the token passed in with the credentials, not one read from the
        // token service.
        return new[] { new DeviceProfile("webex") {
            DeviceClass = DeviceClass.CC,
            DeviceType = DeviceType.Webex,
            Username = credentials.Username,
            AccessToken = credentials.AccessToken,
            DeviceName = me.DisplayName,
            Extension = me.PhoneNumbers?.FirstOrDefault()?.Value
        } };
    }

    public Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword) {
        throw new NotImplementedException();
    }
}
}
