using System.Collections.Generic;

namespace IXRIRIX.Cloud.Azure.DTO
{
    /// <summary>Body of the login POST: a password login, or a token given by the phone system's own login.</summary>
    public class LoginRequestDto
    {
        public string Username { get; set; }
        public string Partner { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
    }

    public class LoginResponseDto
    {
        public string AccessToken { get; set; }
    }

    /// <summary>The configuration (values Base64-encoded) or the notes record of a user.</summary>
    public class ConfigResponseDto
    {
        public Dictionary<string, string> Record { get; set; }
    }

    public class PolicyResponseDto
    {
        public PolicyDto[] Policy { get; set; }
    }

    public class PolicyDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Value { get; set; }
    }

    /// <summary>Where the user's change notifications are read: a Service Bus topic subscription and the key to sign for it.</summary>
    public class NotificationRegistrationDto
    {
        public string Endpoint { get; set; }
        public string EntityPath { get; set; }
        public string SubscriptionName { get; set; }
        public string SasKeyName { get; set; }
        public string SasKey { get; set; }
    }
}
