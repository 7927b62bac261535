// Replaces the OAuth 1.0 library the Max-Immo add-in names (not served): signs a request with the
// consumer and token credentials (PLAINTEXT signature, as the Max-Immo link page uses).
using System;
using System.Net;

namespace OAuth.Authenticator
{
    public class RequestAuthenticator
    {
        private readonly string consumerKey, consumerSecret, token, tokenSecret;

        public RequestAuthenticator(string consumerKey, string consumerSecret, string token, string tokenSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
            this.token = token;
            this.tokenSecret = tokenSecret;
        }

        /// <summary>Adds the OAuth Authorization header to the request.</summary>
        public void SignRequest(WebRequest request)
        {
            string E(string s) => Uri.EscapeDataString(s ?? "");
            request.Headers[HttpRequestHeader.Authorization] =
                $"OAuth oauth_consumer_key=\"{E(consumerKey)}\", oauth_token=\"{E(token)}\", oauth_signature_method=\"PLAINTEXT\", " +
                $"oauth_signature=\"{E(E(consumerSecret) + "&" + E(tokenSecret))}\", oauth_timestamp=\"{DateTimeOffset.UtcNow.ToUnixTimeSeconds()}\", " +
                $"oauth_nonce=\"{Guid.NewGuid():N}\", oauth_version=\"1.0\"";
        }
    }
}
