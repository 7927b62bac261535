using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace IXRIRIX.Common.Utils
{
    /// <summary>
    /// Reads a JSON Web Token (header.payload.signature, base64url); the signature is not checked.
    /// </summary>
    public static class JwtUtils
    {
        public class JsonWebToken
        {
            public Dictionary<string, object> Header { get; set; }
            public Dictionary<string, object> Payload { get; set; }
        }

        public static JsonWebToken Parse(string token)
        {
            // A null token becomes a single part and is rejected with a FormatException.
            var parts = (token ?? "").Split('.');
            // The signature part is not needed, so "header.payload" is accepted.
            if (parts.Length < 2)
                throw new FormatException("Not a JSON Web Token");
            return new JsonWebToken
            {
                Header = JsonConvert.DeserializeObject<Dictionary<string, object>>(Decode(parts[0])),
                Payload = JsonConvert.DeserializeObject<Dictionary<string, object>>(Decode(parts[1])),
            };
        }

        private static string Decode(string part)
        {
            // Converts base64url to standard base64 alphabet.
            var s = part.Replace('-', '+').Replace('_', '/');
            // Pads the length to a multiple of 4. For example, length 10 becomes 12 and length 12
            // stays 12. A length of 4n+1 can never be valid, and FromBase64String throws a
            // FormatException.
            s = s.PadRight(s.Length + (4 - s.Length % 4) % 4, '=');
            return Encoding.UTF8.GetString(Convert.FromBase64String(s));
        }
    }
}
