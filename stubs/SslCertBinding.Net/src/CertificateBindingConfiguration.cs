// Replaces SslCertBinding.Net's CertificateBindingConfiguration (Query/Bind/Delete of http.sys SSL bindings).
// The bindings are kept, machine-wide like http.sys keeps them, in a small file with one line per
// endpoint: "ip:port thumbprint store appid". Off Windows a binding also hands the certificate to Mono's
// HttpListener the way it looks for one: <port>.cer and <port>.pvk in ~/.config/.mono/httplistener. The
// certificate comes from the LocalMachine store, its private key from beside it (Mono's stores keep none:
// .mono/keypairs/<thumbprint>.pvk in the machine data folder, where the program's CertificateUtils puts it).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace SslCertBinding.Net
{
    public class CertificateBindingConfiguration
    {
        private static readonly string StoreFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SslCertBinding.Net", "bindings.txt");
        private static readonly string ListenerFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        public CertificateBinding[] Query(IPEndPoint ipPort = null)
        {
            return Load().Where(b => ipPort == null || b.IpPort.Equals(ipPort)).ToArray();
        }

        /// <summary>
        /// Binds the certificate to the endpoint, replacing its binding; true if there was one. A certificate
        /// whose private key is missing is refused, as http.sys refuses it (error 1312), and nothing is bound.
        /// </summary>
        public bool Bind(CertificateBinding binding)
        {
            if (!IsWindows) ExportForHttpListener(binding);
            var all = Load();
            var existed = all.RemoveAll(b => b.IpPort.Equals(binding.IpPort)) > 0;
            all.Add(binding);
            Save(all);
            return existed;
        }

        public void Delete(IPEndPoint endPoint)
        {
            var all = Load();
            if (all.RemoveAll(b => b.IpPort.Equals(endPoint)) == 0)
                throw new InvalidOperationException("There is no SSL binding for " + endPoint);
            Save(all);
            File.Delete(Path.Combine(ListenerFolder, endPoint.Port + ".cer"));
            File.Delete(Path.Combine(ListenerFolder, endPoint.Port + ".pvk"));
        }

        private static void ExportForHttpListener(CertificateBinding binding)
        {
            var store = new X509Store((StoreName)Enum.Parse(typeof(StoreName), binding.StoreName), StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                var found = store.Certificates.Find(X509FindType.FindByThumbprint, binding.Thumbprint, false);
                if (found.Count == 0) throw new InvalidOperationException("Certificate " + binding.Thumbprint + " is not in the store");
                var key = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ".mono", "keypairs",
                    binding.Thumbprint + ".pvk");
                if (!File.Exists(key))
                    throw new Win32Exception(1312, "The private key of certificate " + binding.Thumbprint + " is missing");
                Directory.CreateDirectory(ListenerFolder);
                File.WriteAllBytes(Path.Combine(ListenerFolder, binding.IpPort.Port + ".cer"), found[0].RawData);
                File.Copy(key, Path.Combine(ListenerFolder, binding.IpPort.Port + ".pvk"), true);
            }
            finally
            {
                store.Close();
            }
        }

        private static List<CertificateBinding> Load()
        {
            if (!File.Exists(StoreFile)) return new List<CertificateBinding>();
            return File.ReadAllLines(StoreFile).Select(l => l.Split(' ')).Where(p => p.Length == 4)
                .Select(p =>
                {
                    var i = p[0].LastIndexOf(':');
                    var ep = new IPEndPoint(IPAddress.Parse(p[0].Substring(0, i)), int.Parse(p[0].Substring(i + 1)));
                    return new CertificateBinding(p[1], p[2], ep, Guid.Parse(p[3]));
                }).ToList();
        }

        private static void Save(IEnumerable<CertificateBinding> all)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            File.WriteAllLines(StoreFile, all.Select(b => $"{b.IpPort.Address}:{b.IpPort.Port} {b.Thumbprint} {b.StoreName} {b.AppId}"));
        }
    }
}
