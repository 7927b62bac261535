using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXRIRIX.Common.Core
{
    /// <summary>What the user typed at login, passed through the providers of the chosen phone system.</summary>
    public class LoginCredentials
    {
        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Extension { get; set; }
        public string CountryPhoneCode { get; set; }
        public string PartnerId { get; set; }
        public string LicensingUsername { get; set; }
        public AccessToken AccessToken { get; set; }

        /// <summary>
        /// The copy is shallow, so the clone and the original share one AccessToken. AccessToken
        /// has no setters, so sharing it cannot change either side.
        /// </summary>
        public LoginCredentials Clone() => (LoginCredentials)MemberwiseClone();
    }

    /// <summary>An OAuth or plain bearer token; a token without an expiry never expires.</summary>
    public partial class AccessToken
    {
        public AccessToken(string value, string refreshToken, DateTime? expiresAt)
        {
            Value = value;
            RefreshToken = refreshToken;
            ExpiresAt = expiresAt;
        }

        /// <summary>
        /// The expiry counts from the moment of construction in UTC. For example, expiresIn of 3600
        /// s means the token expires one hour after this object is built, not after the server
        /// issued it.
        /// </summary>
        public AccessToken(string value, string refreshToken, TimeSpan expiresIn)
            : this(value, refreshToken, DateTime.UtcNow + expiresIn)
        {
        }

        public static AccessToken Permanent(string value) => new AccessToken(value, null, (DateTime?)null);

        public string Value { get; }
        public string RefreshToken { get; }
        public DateTime? ExpiresAt { get; }
        /// <summary>
        /// A token counts as expired from exactly ExpiresAt onward. A null ExpiresAt never expires.
        /// </summary>
        public bool IsExpired => ExpiresAt.HasValue && ExpiresAt.Value <= DateTime.UtcNow;
        /// <summary>
        /// The cast truncates and the result is floored at 0. For example, 90.7 s left gives 90,
        /// and a past expiry gives 0. A token with no expiry reports long.MaxValue.
        /// </summary>
        public long ExpiresInSeconds => ExpiresAt.HasValue ? (long)Math.Max(0, (ExpiresAt.Value - DateTime.UtcNow).TotalSeconds) : long.MaxValue;

        /// <summary>
        /// The string form is the bare token value, without the refresh token or the expiry.
        /// </summary>
        public override string ToString() => Value;
    }

    public class UserProfile
    {
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Department { get; set; }
        public string InternalTel { get; set; }
        public string ExternalTel { get; set; }
    }

    /// <summary>A server policy that switches one controlled feature on or off.</summary>
    public class Policy
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public ControlledFeature PolicyFeature { get; set; }
        public bool IsActive { get; set; }
    }

    public class License
    {
        public License(string id, string name, int count)
        {
            Id = id;
            Name = name;
            Count = count;
        }

        public string Id { get; }
        public string Name { get; }
        public int Count { get; }
    }

    /// <summary>An availability with an optional free text; equal when both parts are.</summary>
    public struct AvailabilityPair : IEquatable<AvailabilityPair>
    {
        public AvailabilityPair(Availability availability, string text = null)
        {
            Availability = availability;
            Text = text;
        }

        public Availability Availability { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Text is compared ordinally and case-sensitively, and a null Text equals only another
        /// null Text.
        /// </summary>
        public bool Equals(AvailabilityPair other) => Availability == other.Availability && Text == other.Text;
        public override bool Equals(object obj) => obj is AvailabilityPair p && Equals(p);
        /// <summary>
        /// Equal pairs always hash alike. A null Text contributes 0.
        /// </summary>
        public override int GetHashCode() => (int)Availability ^ (Text?.GetHashCode() ?? 0);
        public override string ToString() => Text == null ? Availability.ToString() : $"{Availability} ({Text})";
    }

    /// <summary>What to look for in a directory: free text or one of the named fields, paged.</summary>
    public class SearchParameters
    {
        public string Query { get; set; }
        public Localization.PhoneNumber TelephoneNumber { get; set; }
        public string[] Names { get; set; }
        public string EmailAddress { get; set; }
        public string Id { get; set; }
        public string[] Places { get; set; }
        public string[] Others { get; set; }
        public int Offset { get; set; }
        /// <summary>
        /// SearchPeers treats a Count of 0 or below as no limit.
        /// </summary>
        public int Count { get; set; } = 50;
        public bool WithPictures { get; set; }
    }

    public interface IProvider
    {
        string Id { get; }
    }

    public interface IProfileProvider : IProvider
    {
        Task<UserProfile> GetUserProfile(LoginCredentials credentials);
        Task<Device.DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials);
        Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword);
    }

    public interface ICredentialsProvider : IProvider
    {
        /// <summary>Returns the credentials the other providers work with; auto is true for an unattended login.</summary>
        Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, bool auto);
    }

    public interface IPolicyProvider
    {
        Task<Policy[]> GetPolicies(LoginCredentials credentials);
        event EventHandler PoliciesChanged;
    }

    public interface ILicenseProvider
    {
        Task<License[]> GetLicences(LoginCredentials credentials);
    }

    public interface IConfigurationProvider
    {
        KeyValueItem GetOrAddItem(string key, string defaultValue = null);
        Task InitializeConfig(LoginCredentials creds);
        event EventHandler ConfigurationChanged;
        IEnumerable<KeyValueItem> Items { get; }
        Task SaveConfig();
        Task DiscardChanges();
    }

    /// <summary>A configuration value that remembers its last committed value until committed or discarded.</summary>
    public class KeyValueItem
    {
        private string _value;

        public KeyValueItem(string key, string value)
        {
            Key = key;
            // Both values start out equal, so a new item is unchanged.
            _value = CommittedValue = value;
        }

        public string Key { get; }
        public string CommittedValue { get; private set; }
        public bool IsChanged => _value != CommittedValue;

        public string Value
        {
            get => _value;
            set
            {
                // Assigning the current value raises no Changed event.
                if (_value == value)
                    return;
                _value = value;
                Changed?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event EventHandler Changed;

        /// <summary>
        /// Commit raises no Changed event. Discard goes through the Value setter, so it raises
        /// Changed only when the value actually reverts.
        /// </summary>
        public void Commit() => CommittedValue = _value;
        public void Discard() => Value = CommittedValue;

        public override string ToString() => $"{Key}={Value}";
    }

    public class KeyValueItemDictionary : ConcurrentDictionary<string, KeyValueItem>
    {
        /// <summary>
        /// Keys are matched ordinally and ignoring case, so "Key" and "KEY" are the same item.
        /// </summary>
        public KeyValueItemDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// The default applies only when the key is new. An existing item keeps its value. Under
        /// contention the factory may run twice, but only one item is stored.
        /// </summary>
        public KeyValueItem GetOrAddItem(string key, string defaultValue = null) => GetOrAdd(key, k => new KeyValueItem(k, defaultValue));

        public void AddRange(IEnumerable<KeyValuePair<string, KeyValueItem>> items)
        {
            foreach (var kv in items)
                this[kv.Key] = kv.Value;
        }

        /// <summary>
        /// This is a snapshot. Concurrent edits can change the answer right after it is read.
        /// </summary>
        public bool HasChanges => Values.Any(v => v.IsChanged);

        public void CommitChanges()
        {
            foreach (var v in Values)
                v.Commit();
        }

        public void DiscardChanges()
        {
            foreach (var v in Values)
                v.Discard();
        }
    }
}
