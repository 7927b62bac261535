using System;
using IXRIRIX.Common.OAuth;

namespace IXRIRIX.Common.Core
{
    public partial class AccessToken
    {
        /// <summary>The token of an OAuth answer; without an expires_in it never expires.</summary>
        public static AccessToken FromOAuthResult(OAuthResult result)
        {
            return result.ExpiresIn > 0
                ? new AccessToken(result.AccessToken, result.RefreshToken, TimeSpan.FromSeconds(result.ExpiresIn))
                : new AccessToken(result.AccessToken, result.RefreshToken, (DateTime?)null);
        }
    }
}
