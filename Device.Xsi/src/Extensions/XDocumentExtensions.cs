/*
 * Reads a device configuration XML document into DeviceProfile entries. A config/device/sip
 * section yields one SIP profile. Without config/device, a device type that matches the branded
 * name or a fixed type string yields either a SIP or a NeptuneClient profile plus an optional XMPP
 * profile, unless the version mentions "bc-uc: teams". Every other case returns an empty array,
 * and a null document returns null.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Extensions;

namespace Device.Xsi.Extensions
{
    public static class XDocumentExtensions
    {
        /// <summary>
        /// Line-port id given to the XMPP profile in place of the caller's deviceLinePort.
        /// </summary>
        public const string XmppId = "xsi_xmpp";

        public static DeviceProfile[] ToDeviceProfiles(this XDocument config, string deviceLinePort, string deviceName, string deviceType, string deviceVersion)
        {
            if (config is null)
                return null;

            var device = config.XPathSelectElement("config/device");

            // Branding value compared with deviceType to recognise the client; it comes from
            // branding, not from the document.
            var xsibcUcOneDeviceNameString = Branding.Current.TryGetStringOrDefault("XsiUcOneDeviceNameString");

            var profiles = new List<DeviceProfile>();

            if (device != null)
            {
                var sip = device.XPathSelectElement("sip");

                if (sip != null)
                {
                    // The port is parsed from the proxy-port text, and a missing element leaves it
                    // null, as with every other field here. blf-uri goes into CustomData under
                    // BlfUser.
                    profiles.Add(new DeviceProfile(deviceLinePort)
                    {
                        DeviceClass = DeviceClass.Sip,
                        DeviceType = DeviceType.Ip,
                        Domain = sip.Element("domain")?.Value,
                        Server = sip.Element("proxy")?.Value,
                        Port = sip.Element("proxy-port")?.Value.ToNullable<int>(),
                        Username = sip.Element("username")?.Value,
                        Extension = sip.Element("extension")?.Value,
                        Password = sip.Element("password")?.Value,
                        CustomData =
                        {
                            { "BlfUser", sip.Element("blf-uri")?.Value }
                        }
                    }.WithAudioInfo().WithNetworkInfo());
                }
            }
            else if (deviceType == xsibcUcOneDeviceNameString || deviceType == "Galnotec Communicator - PC")
            {
                // Versions containing "bc-uc: teams" get no profiles at all.
                if (!deviceVersion.ToStringEmptyIfNull().Contains("bc-uc: teams"))
                {
                    // Each element is looked up first under config/sip and then under
                    // config/protocols/sip, so either layout is accepted.
                    var sip = config.XPathSelectElement("config/sip") ?? config.XPathSelectElement("config/protocols/sip");
                    var credentials = config.XPathSelectElement("config/sip/credentials") ?? config.XPathSelectElement("config/protocols/sip/credentials");
                    var auth = config.XPathSelectElement("config/sip/auth/auth401/default") ?? config.XPathSelectElement("config/protocols/sip/auth/auth401/default");

                    // The fixed device type string, or a branding flag that defaults to "False",
                    // makes the client a SIP softphone; otherwise it becomes a NeptuneClient.
                    if (deviceType == "Galnotec Communicator - PC" || Branding.Current.TryGetStringOrDefault("XsiUcOneAsSoftphoneBoolean", bool.FalseString).To<bool>())
                    {
                        if (sip != null)
                        {
                            // Here the proxy address and port come from attributes, unlike the
                            // device/sip layout. The auth401 default username becomes Username and
                            // the credentials username becomes Extension.
                            profiles.Add(new DeviceProfile(deviceLinePort)
                            {
                                DeviceClass = DeviceClass.Sip,
                                DeviceType = DeviceType.Ip,
                                Domain = sip?.Element("domain")?.Value,
                                Server = sip?.Element("proxy")?.Attribute("address")?.Value,
                                Port = sip?.Element("proxy")?.Attribute("port")?.Value.ToNullable<int>(),
                                Username = auth?.Element("username")?.Value,
                                Extension = credentials?.Element("username")?.Value,
                                Password = auth?.Element("password")?.Value,
                            }.WithAudioInfo().WithNetworkInfo());
                        }
                    }
                    else
                    {
                        // Added even when no sip section exists, in which case all connection
                        // fields are null; no audio or network info is attached.
                        profiles.Add(new DeviceProfile(deviceLinePort)
                        {
                            DeviceType = DeviceType.Neptune,
                            DeviceClass = DeviceClass.NeptuneClient,
                            Domain = sip?.Element("domain")?.Value,
                            Server = sip?.Element("proxy")?.Attribute("address")?.Value,
                            Port = sip?.Element("proxy")?.Attribute("port")?.Value.ToNullable<int>(),
                            Username = auth?.Element("username")?.Value,
                            Extension = credentials?.Element("username")?.Value,
                            Password = auth?.Element("password")?.Value,
                        });
                    }

                    // XMPP settings are read only from config/protocols/xmpp, in both softphone
                    // and NeptuneClient modes.
                    var xmpp = config.XPathSelectElement("config/protocols/xmpp");
                    var credentials2 = config.XPathSelectElement("config/protocols/xmpp/credentials");

                    if (xmpp != null)
                    {
                        // A missing credentials or username element makes the lifted comparison
                        // false, as does an empty username, so no XMPP profile is added.
                        if (credentials2?.Element("username")?.Value.Length > 0)
                        {
                            // Uses the fixed port 5222, with the xmpp domain as server.
                            profiles.Add(new DeviceProfile(XmppId)
                            {
                                DeviceClass = DeviceClass.Xmpp,
                                DeviceType = DeviceType.Xmpp,
                                Server = xmpp.Element("domain")?.Value,
                                Port = 5222,
                                Username = credentials2.Element("username")?.Value,
                                Password = credentials2.Element("password")?.Value
                            });
                        }
                    }
                }

            }

            return profiles.ToArray();
        }
    }
}
