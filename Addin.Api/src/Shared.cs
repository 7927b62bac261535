using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IXRIRIX.Common.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Addin.Api
{
    public static class Shared
    {
        /// <summary>How the API writes its answers and events: enums by name.</summary>
        public static JsonSerializerSettings SerializerSettings { get; } = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        /// <summary>The tokens issued by Login: each valid for an hour, refreshable while valid.</summary>
        public static class TokenKeeper
        {
            public static readonly TimeSpan Lifetime = TimeSpan.FromHours(1);

            private static readonly ConcurrentDictionary<string, DateTime> Tokens = new ConcurrentDictionary<string, DateTime>();

            public static KeyValuePair<string, DateTime> Issue()
            {
                foreach (var expired in Tokens.Where(t => t.Value <= DateTime.UtcNow).ToArray())
                    Tokens.TryRemove(expired.Key, out _);
                var token = Guid.NewGuid().ToString("N");
                var until = DateTime.UtcNow + Lifetime;
                Tokens[token] = until;
                return new KeyValuePair<string, DateTime>(token, until);
            }

            public static bool Check(string token) => token != null && Tokens.TryGetValue(token, out var until) && until > DateTime.UtcNow;

            /// <summary>A new token for a valid one (which stops being valid); null for an unknown or expired token.</summary>
            public static KeyValuePair<string, DateTime>? TryRefresh(string token)
            {
                if (!Check(token) || !Tokens.TryRemove(token, out _))
                    return null;
                return Issue();
            }
        }
    }
}

namespace Addin.Api.Exceptions
{
    /// <summary>A form field the route needs is missing: 400.</summary>
    public class MandatoryParameterMissingException : HttpResponseException
    {
        public MandatoryParameterMissingException(string name) : base(HttpStatusCode.BadRequest, $"Mandatory parameter '{name}' is missing")
        {
            Name = name;
        }

        public string Name { get; }
    }
}
