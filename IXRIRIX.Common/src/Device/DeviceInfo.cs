using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using IXRIRIX.Common.Core;

namespace IXRIRIX.Common.Device
{
    /// <summary>A device as a provider describes it after login.</summary>
    public class DeviceProfile
    {
        private Dictionary<string, string> _customData = new Dictionary<string, string>();

        public DeviceProfile(string id)
        {
            Id = id;
        }

        public string Id { get; }
        public DeviceClass DeviceClass { get; set; }
        public DeviceType DeviceType { get; set; }
        public string DeviceName { get; set; }
        public string Server { get; set; }
        public int? Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public AccessToken AccessToken { get; set; }
        public string Domain { get; set; }
        public string Extension { get; set; }
        public string CountryPhoneCode { get; set; }
        public DialingEndpointInfo[] DialingEndpoints { get; set; }
        public AudioInfo AudioInfo { get; set; }
        public NetworkInfo NetworkInfo { get; set; }

        public Dictionary<string, string> CustomData
        {
            get => _customData;
            // Assigning null gives an empty dictionary, so CustomData is never null.
            set => _customData = value ?? new Dictionary<string, string>();
        }

        public override string ToString() => $"{Id} ({DeviceType}, {DeviceClass})";
    }

    public static class DeviceProfileExtensions
    {
        /// <summary>Gives a softphone profile the default audio setup (all codecs) when it has none.</summary>
        public static DeviceProfile WithAudioInfo(this DeviceProfile p)
        {
            // Only a missing AudioInfo is filled in. The same profile is returned so the calls can
            // be chained.
            p.AudioInfo = p.AudioInfo ?? new AudioInfo();
            return p;
        }

        /// <summary>Gives a softphone profile the default network setup (auto-detect) when it has none.</summary>
        public static DeviceProfile WithNetworkInfo(this DeviceProfile p)
        {
            p.NetworkInfo = p.NetworkInfo ?? new NetworkInfo();
            return p;
        }
    }

    /// <summary>What a device needs to load: the profile's connection data plus the owner.</summary>
    public class DeviceLoadInfo
    {
        private Dictionary<string, string> _customData = new Dictionary<string, string>();

        public string Id { get; set; }
        public string DeviceName { get; set; }
        public DeviceType DeviceType { get; set; }
        public DeviceClass DeviceClass { get; set; }
        public string Host { get; set; }
        public int? Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public AccessToken AccessToken { get; set; }
        public string Domain { get; set; }
        public string Extension { get; set; }
        public string CountryPhoneCode { get; set; }
        public string OwnerName { get; set; }
        public string InternalTel { get; set; }
        public string ExternalTel { get; set; }
        public string Email { get; set; }
        public string Department { get; set; }
        public bool Visible { get; set; } = true;
        public DialingEndpointInfo[] DialingEndpoints { get; set; }
        public AudioInfo AudioInfo { get; set; }
        public NetworkInfo NetworkInfo { get; set; }

        public Dictionary<string, string> CustomData
        {
            get => _customData;
            set => _customData = value ?? new Dictionary<string, string>();
        }

        /// <summary>The load info of a provider's profile, owned by the logged-in user.</summary>
        public static DeviceLoadInfo FromProfile(DeviceProfile p, UserProfile owner = null)
        {
            // A plain "host:port" server names the port; a URL is left whole for the device to read.
            var host = p.Server;
            // An explicit Port always wins over a port written in Server.
            var port = p.Port;
            var colon = host?.LastIndexOf(':') ?? -1;
            // For example, "sip1:5060" gives host "sip1" and port 5060. A URL (containing "://")
            // and a text with no number after its last colon stay whole. colon > 0 keeps a leading
            // ":" from producing an empty host.
            if (port == null && colon > 0 && !host.Contains("://") && int.TryParse(host.Substring(colon + 1), out var hp))
            {
                port = hp;
                host = host.Substring(0, colon);
            }
            return new DeviceLoadInfo
            {
                Id = p.Id,
                DeviceName = p.DeviceName ?? p.Id,
                DeviceType = p.DeviceType,
                DeviceClass = p.DeviceClass,
                Host = host,
                Port = port,
                Username = p.Username,
                Password = p.Password,
                AccessToken = p.AccessToken,
                Domain = p.Domain,
                Extension = p.Extension,
                CountryPhoneCode = p.CountryPhoneCode,
                DialingEndpoints = p.DialingEndpoints,
                AudioInfo = p.AudioInfo,
                NetworkInfo = p.NetworkInfo,
                CustomData = new Dictionary<string, string>(p.CustomData),
                OwnerName = owner?.Name,
                InternalTel = owner?.InternalTel,
                ExternalTel = owner?.ExternalTel,
                Email = owner?.Email,
                Department = owner?.Department,
            };
        }

        public override string ToString() => $"{Id} ({DeviceType})";
    }

    /// <summary>A line a call can be placed from or answered on; LineId is its address (aor).</summary>
    public class DialingEndpoint
    {
        public DialingEndpoint(string id, string lineId = null, string name = null)
        {
            Id = id;
            // An endpoint built from an id alone uses that id as its address and name.
            LineId = lineId ?? id;
            Name = name ?? id;
        }

        public string Id { get; }
        public string LineId { get; }
        public string Name { get; }
        public DeviceClass DeviceClass { get; set; }
        public bool IsPrimary { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>A dialing endpoint as a provider lists it in a device profile.</summary>
    public class DialingEndpointInfo
    {
        public DialingEndpointInfo(string id, string value, string name, DeviceClass deviceClass, bool isPrimary)
        {
            Id = id;
            Value = value;
            Name = name;
            DeviceClass = deviceClass;
            IsPrimary = isPrimary;
        }

        public string Id { get; }
        public string Value { get; }
        public string Name { get; }
        public DeviceClass DeviceClass { get; }
        public bool IsPrimary { get; }
        public int Ordinal { get; set; }

        /// <summary>
        /// Value becomes the LineId. Ordinal is not carried over.
        /// </summary>
        public DialingEndpoint ToDialingEndpoint() => new DialingEndpoint(Id, Value, Name) { DeviceClass = DeviceClass, IsPrimary = IsPrimary };
    }

    /// <summary>
    /// Values combine bitwise. For example, PCMU | PCMA is 3.
    /// </summary>
    [Flags]
    public enum AudioCodecs
    {
        None = 0, PCMU = 1, PCMA = 2, G729 = 4, G722 = 8, GSM = 16, OPUS = 32,
    }

    [Flags]
    public enum VideoCodecs
    {
        None = 0, H263 = 1, H264 = 2, VP8 = 4, VP9 = 8,
    }

    public enum Sounds
    {
        None, Ring, Ringback, CallWaiting, CallFailed,
    }

    /// <summary>The chosen audio devices (id and name) and codecs of a softphone.</summary>
    public class AudioInfo
    {
        public KeyValuePair<string, string>? Headset { get; set; }
        public KeyValuePair<string, string>? Microphone { get; set; }
        public KeyValuePair<string, string>? Ringer { get; set; }
        /// <summary>
        /// By default all six codecs are enabled, so the value is 63.
        /// </summary>
        public AudioCodecs Codecs { get; set; } = AudioCodecs.PCMU | AudioCodecs.PCMA | AudioCodecs.G729 | AudioCodecs.G722 | AudioCodecs.GSM | AudioCodecs.OPUS;
    }

    /// <summary>The network interface a softphone binds to; auto-detect picks the first usable one.</summary>
    public class NetworkInfo
    {
        public bool IsAutoDetect { get; set; } = true;
        public string InterfaceName { get; set; }

        /// <summary>The IPv4 address of the chosen interface, or of the first one that is up.</summary>
        public string GetIpAddressFromInterface()
        {
            // Only interfaces that are up are considered, in both modes.
            var nics = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up);
            // With auto-detect off but no name given, the auto-detect ordering applies.
            if (!IsAutoDetect && !string.IsNullOrEmpty(InterfaceName))
                nics = nics.Where(n => n.Name == InterfaceName || n.Id == InterfaceName);
            else
                nics = nics.OrderBy(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback ? 1 : 0);
            // Only IPv4 addresses are taken. An interface with only IPv6 is passed over, and the
            // result is null when no IPv4 address exists.
            return nics.SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
        }
    }
}
