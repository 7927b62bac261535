using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;

namespace IXRIRIX.Common.Windows.Utils
{
    /// <summary>Makes a CA and server certificates (BouncyCastle) and keeps them in the certificate stores.</summary>
    public static class CertificateUtils
    {
        private static readonly SecureRandom Random = new SecureRandom();

        /// <summary>A self-signed CA certificate (2048-bit RSA, SHA256, 10 years); its private key is handed out.</summary>
        public static X509Certificate2 GenerateCaCertificate(string subjectName, out AsymmetricKeyParameter caPrivateKey)
        {
            var keys = GenerateKeys(2048);
            var generator = NewGenerator(subjectName, subjectName, DateTime.UtcNow.Date, DateTime.UtcNow.Date.AddYears(10), keys.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", keys.Private, Random));
            caPrivateKey = keys.Private;
            return new X509Certificate2(certificate.GetEncoded());
        }

        /// <summary>A server certificate for <paramref name="hostnames"/> signed by the issuer's key, with its own private key.</summary>
        public static X509Certificate2 GenerateSelfSignedCertificate(string[] hostnames, string subjectName, string issuerName,
            DateTime from, DateTime to, int keyStrength, string signatureAlgorithm, AsymmetricKeyParameter issuerPrivKey)
        {
            var keys = GenerateKeys(keyStrength);
            var generator = NewGenerator(subjectName, issuerName, from, to, keys.Public);
            generator.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.IdKPServerAuth));
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false,
                new GeneralNames(hostnames.Select(h => new GeneralName(GeneralName.DnsName, h)).ToArray()));
            var certificate = generator.Generate(new Asn1SignatureFactory(signatureAlgorithm, issuerPrivKey, Random));

            // Through PKCS#12 so the result carries its private key and can be exported again.
            var store = new Pkcs12StoreBuilder().Build();
            var entry = new X509CertificateEntry(certificate);
            store.SetKeyEntry(subjectName, new AsymmetricKeyEntry(keys.Private), new[] { entry });
            using (var pfx = new MemoryStream())
            {
                store.Save(pfx, new char[0], Random);
                return new ExportableCertificate(pfx.ToArray());
            }
        }

        /// <summary>
        /// Mono writes a PFX without password that it cannot read back, and with some keys one whose key it
        /// loses: an export without password as PFX gives the PKCS#12 the certificate was made from (empty
        /// password, which reads back everywhere).
        /// </summary>
        private class ExportableCertificate : X509Certificate2
        {
            private readonly byte[] _pfx;

            public ExportableCertificate(byte[] pfx) : base(pfx, "", X509KeyStorageFlags.Exportable)
            {
                _pfx = pfx;
            }

            public override byte[] Export(X509ContentType contentType) =>
                contentType == X509ContentType.Pfx ? (byte[])_pfx.Clone() : base.Export(contentType, "");
        }

        public static void AddCertificate(X509Certificate2 certificate, StoreName storeName, StoreLocation storeLocation)
        {
            WithStore(storeName, storeLocation, s => s.Add(certificate));
            if (IsWindows || !(certificate.HasPrivateKey && certificate.PrivateKey is RSACryptoServiceProvider rsa)) return;

            // Mono's stores keep no private keys: it is kept beside them, as a PVK file (header: magic, reserved,
            // key type, not encrypted, no salt, blob length; then the private key blob).
            var blob = rsa.ExportCspBlob(true);
            Directory.CreateDirectory(Path.GetDirectoryName(KeyFile(certificate.Thumbprint, storeLocation)));
            using (var w = new BinaryWriter(File.Create(KeyFile(certificate.Thumbprint, storeLocation))))
            {
                foreach (var v in new uint[] { 0xb0b5f11e, 0, 1, 0, 0, (uint)blob.Length }) w.Write(v);
                w.Write(blob);
            }
        }

        public static void RemoveCertificate(X509Certificate2 certificate, StoreName storeName, StoreLocation storeLocation)
        {
            WithStore(storeName, storeLocation, s => s.Remove(certificate));
            if (!IsWindows) File.Delete(KeyFile(certificate.Thumbprint, storeLocation));
        }

        /// <summary>Off Windows: where the private key of a stored certificate is kept (Mono's keypairs folder).</summary>
        private static string KeyFile(string thumbprint, StoreLocation storeLocation)
            => Path.Combine(Environment.GetFolderPath(storeLocation == StoreLocation.LocalMachine
                    ? Environment.SpecialFolder.CommonApplicationData
                    : Environment.SpecialFolder.ApplicationData), ".mono", "keypairs", thumbprint + ".pvk");

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>Certificates of the store whose subject common name is <paramref name="name"/>.</summary>
        public static IEnumerable<X509Certificate2> FindCertificates(StoreName storeName, StoreLocation storeLocation, string name)
        {
            var result = new List<X509Certificate2>();
            WithStore(storeName, storeLocation, s => result.AddRange(s.Certificates.OfType<X509Certificate2>()
                .Where(c => string.Equals(c.GetNameInfo(X509NameType.SimpleName, false), name, StringComparison.OrdinalIgnoreCase))));
            return result;
        }

        private static void WithStore(StoreName storeName, StoreLocation storeLocation, Action<X509Store> action)
        {
            var store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                action(store);
            }
            finally
            {
                store.Close();
            }
        }

        private static AsymmetricCipherKeyPair GenerateKeys(int strength)
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(Random, strength));
            // Mono's HttpListener hands a key to its TLS (BoringSSL) with each private value padded to full width,
            // which BoringSSL refuses where a value starts with a zero byte (one key in ten or so): off Windows
            // such a key is drawn again.
            while (true)
            {
                var keys = generator.GenerateKeyPair();
                var k = (RsaPrivateCrtKeyParameters)keys.Private;
                if (IsWindows || k.Exponent.BitLength > strength - 8 &&
                    new[] { k.P, k.Q, k.DP, k.DQ, k.QInv }.All(v => v.BitLength > strength / 2 - 8))
                    return keys;
            }
        }

        private static X509V3CertificateGenerator NewGenerator(string subjectName, string issuerName, DateTime from, DateTime to,
            AsymmetricKeyParameter publicKey)
        {
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigIntegers.CreateRandomInRange(BigInteger.One, BigInteger.ValueOf(long.MaxValue), Random));
            generator.SetSubjectDN(new X509Name(subjectName));
            generator.SetIssuerDN(new X509Name(issuerName));
            generator.SetNotBefore(from);
            generator.SetNotAfter(to);
            generator.SetPublicKey(publicKey);
            return generator;
        }
    }
}
