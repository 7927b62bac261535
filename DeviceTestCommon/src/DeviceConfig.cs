/*
 * Holds a set of device profiles and moves it between memory, XML text and files, using one shared
 * XmlSerializer. The "safe" form differs from the "unsafe" one in one way: properties marked with
 * EncryptedAttribute are encrypted with the attribute's key when written and decrypted when read.
 * So ToFile and ToSafeString pair with FromFile and FromSafeString, while the unsafe pair keeps
 * values as held in memory. A Version string marks configs saved under another layout, and
 * DeviceProfiles turns the stored entries into DeviceLoadInfo objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Extensions;

namespace DeviceTestCommon
{
    /// <summary>
    /// XmlInclude registers the nested profile type with the serializer so the Devices list can be
    /// written and read.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SerializableDeviceProfile))]
    public class DeviceConfig
    {

        /// <summary>
        /// Writes the encrypted form that FromFile reverses; File.WriteAllText replaces any
        /// existing file.
        /// </summary>
        public static void ToFile(DeviceConfig cfg, string fileName)
        {
            File.WriteAllText(fileName, cfg.ToSafeString());
        }

        /// <summary>
        /// Plain XML with secrets as they are held in memory; ToSafeString also uses it for its
        /// first and last step.
        /// </summary>
        public string ToUnsafeString()
        {
            using (var sw = new StringWriter())
            {
                Serializer.Serialize(sw, this);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Encrypts a copy, not this instance. Serializing and then deserializing yields a separate
        /// object graph, whose marked properties are replaced by ciphertext before it is serialized
        /// again, so this object's passwords stay readable.
        /// </summary>
        public string ToSafeString()
        {
            var d = FromUnsafeString(ToUnsafeString());

            d.WalkProperties((o, i, prop) =>
            {
                var atr = prop.GetCustomAttribute<EncryptedAttribute>();

                if (atr == null)
                {
                    return;
                }

                // Convert.ToString turns a null value into an empty string, so both null and empty
                // are skipped below and an unset password stays unset instead of being encrypted.
                var unencrypted = Convert.ToString(prop.GetValue(o));

                if (string.IsNullOrEmpty(unencrypted))
                {
                    return;
                }

                var encrypted = unencrypted.Encrypt(atr.SecretKey);
                prop.SetValue(o, encrypted);
            });

            return d.ToUnsafeString();
        }


        /// <summary>
        /// Starting configuration stamped with CurrentVersion, holding one profile for each of
        /// seven device types; fields a type doesn't set are left null.
        /// </summary>
        public static DeviceConfig Default()
        {

            return new DeviceConfig()
            {
                Version = CurrentVersion,
                SerializableDeviceProfiles = new List<SerializableDeviceProfile>()
                {


                    new SerializableDeviceProfile()
                    {
                        DeviceType = DeviceType.InterPts,
                        Proxy = "127.0.0.1",
                        Username = "SDK",
                        Password = "SDK",
                        Extension = "201",
                        OwnerInternalTel = "201",
                        OwnerExternalTel = "555010"
                    },
                    new SerializableDeviceProfile()
                    {
                        DeviceType = DeviceType.Rse,
                        SuppressUi = "true"
                    },
                    new SerializableDeviceProfile()
                    {
                        DeviceType = DeviceType.XSock
                    },
                    new SerializableDeviceProfile()
                    {
                        DeviceType = DeviceType.Uh,
                        Username = "testuser.testsite",
                        Extension = "testuser.testsite.device",
                        Domain = "uh.example",
                        Proxy = "203.0.113.10",
                        Password = "<password>"
                    },
                    new SerializableDeviceProfile()
                    {
                        DeviceType = DeviceType.BroadCloud,
                        Username = "testuser@voice.example",
                        Password = "<password>",
                        Proxy = "http://api.voice.example/com.broadsoft.xsi-actions"
                    },
                    new SerializableDeviceProfile()
                    {
                        DeviceType = DeviceType.BroadWorks,
                        Username = "testuser@voice.example",
                        Password = "<password>",
                        Proxy = "https://api.voice.example/com.broadsoft.xsi-actions"
                    },
                    new SerializableDeviceProfile()
                    {
                        DeviceType = DeviceType.Porta,
                        Username = "100000000000",
                        Password = "<password>",
                        Proxy = "porta.example",
                        ProxyPort = "8445"
                    }

                }
            };
        }

        /// <summary>
        /// Reads XML without decrypting, so text produced by ToSafeString would keep its ciphertext
        /// if read here.
        /// </summary>
        public static DeviceConfig FromUnsafeString(string str)
        {
            return FromString(str, false);
        }

        public static DeviceConfig FromSafeString(string str)
        {
            return FromString(str, true);
        }

        /// <summary>
        /// Expects the encrypted layout that ToFile writes.
        /// </summary>
        public static DeviceConfig FromFile(string fileName)
        {
            var str = File.ReadAllText(fileName);

            return FromSafeString(str);
        }

        /// <summary>
        /// Projected anew on each enumeration, so later edits to SerializableDeviceProfiles show
        /// up, and a bad ProxyPort throws only when its entry is reached.
        /// </summary>
        public IEnumerable<DeviceLoadInfo> DeviceProfiles => SerializableDeviceProfiles.Select(s => s.ToDeviceProfile());

        /// <summary>
        /// Shared reader for both forms; isSafe decides whether marked properties are decrypted
        /// after deserializing, mirroring the pass in ToSafeString.
        /// </summary>
        private static DeviceConfig FromString(string str, bool isSafe)
        {
            using (var sr = new StringReader(str))
            {
                var o = (DeviceConfig)Serializer.Deserialize(sr);

                if (!isSafe)
                {
                    return o;
                }

                o.WalkProperties((obj, i, prop) =>
                {
                    var atr = prop.GetCustomAttribute<EncryptedAttribute>();

                    if (atr == null)
                    {
                        return;
                    }

                    var encrypted = Convert.ToString(prop.GetValue(obj));

                    // Null and empty values are skipped, as on encryption, so absent passwords are
                    // never handed to Decrypt.
                    if (string.IsNullOrEmpty(encrypted))
                    {
                        return;
                    }

                    var decrypted = encrypted.Decrypt(atr.SecretKey);
                    prop.SetValue(obj, decrypted);
                });

                return o;
            }

        }

        /// <summary>
        /// Compared against the stored Version; a config carrying any other value reports
        /// IsObsolete.
        /// </summary>
        public const string CurrentVersion = "16";

        /// <summary>
        /// Built once for the type and shared by every read and write.
        /// </summary>
        [XmlIgnore]
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(DeviceConfig));

        /// <summary>
        /// True for any mismatch, including a missing Version (null); for example, a config saved
        /// with "15" is obsolete.
        /// </summary>
        [XmlIgnore]
        public bool IsObsolete => Version != CurrentVersion;

        public string Version { get; set; }

        /// <summary>
        /// Serialized as a Devices element holding one Device element per profile.
        /// </summary>
        [XmlArray(ElementName = "Devices")]
        [XmlArrayItem(ElementName = "Device")]
        public List<SerializableDeviceProfile> SerializableDeviceProfiles { get; set; } = new List<SerializableDeviceProfile>();
        

        /// <summary>
        /// Flat, string-typed form of a device profile as it appears in the XML, convertible to and
        /// from DeviceLoadInfo.
        /// </summary>
        [Serializable]
        public class SerializableDeviceProfile
        {
            public SerializableDeviceProfile()
            {
            }

            /// <summary>
            /// Copies from a loaded profile; Host lands in Proxy, and the external and internal
            /// numbers land in the Owner fields.
            /// </summary>
            public SerializableDeviceProfile(DeviceLoadInfo dp)
            {
                Id = dp.Id;
                DeviceType = dp.DeviceType;
                Domain = dp.Domain;
                DeviceClass = dp.DeviceClass;
                Extension = dp.Extension;
                Username = dp.Username;
                Password = dp.Password;
                Proxy = dp.Host;
                OwnerName = dp.OwnerName;
                OwnerExternalTel = dp.ExternalTel;
                OwnerInternalTel = dp.InternalTel;


            }

            /// <summary>
            /// Builds the runtime profile, with Proxy becoming Host.
            /// </summary>
            public DeviceLoadInfo ToDeviceProfile()
            {
                var loadInfo = new DeviceLoadInfo()
                {
                    Id = Id,
                    DeviceClass = DeviceClass,
                    DeviceType = DeviceType,
                    Username = Username,
                    Password = Password,
                    Domain = Domain,
                    Extension = Extension,
     
                    Host = Proxy
                };
                // A null ProxyPort gives no port, and "8445" becomes 8445; an empty or non-numeric
                // string makes int.Parse throw FormatException.
                loadInfo.Port = ProxyPort != null ? int.Parse(ProxyPort) : (int?)null;

                return loadInfo;

            }

           

            /// <summary>
            /// A fresh GUID per new object. When the XML has an Id element it replaces this value;
            /// otherwise every load gets a different Id.
            /// </summary>
            public string Id { get; set; } = Guid.NewGuid().ToString();
            public string Proxy { get; set; }
            public string Extension { get; set; }
            public string Username { get; set; }

            /// <summary>
            /// Encrypted in the safe string form and decrypted again when read back through
            /// FromSafeString.
            /// </summary>
            [Encrypted("<secret-key>")]
            public string Password { get; set; }
            public string AccessToken { get; set; }
            public string Domain { get; set; }

            public DeviceClass DeviceClass { get; set; }
            public DeviceType DeviceType { get; set; }
            public string DeviceName { get; set; }
            public string ProxyPort { get; set; }
            public string SuppressUi { get; set; }
            public string OwnerInternalTel { get; set; }
            public string OwnerName { get; set; }
            public string OwnerExternalTel { get; set; }
            
        }
    }
   
}
