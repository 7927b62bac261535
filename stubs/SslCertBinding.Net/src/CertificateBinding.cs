// Replaces SslCertBinding.Net's CertificateBinding: one http.sys SSL binding (certificate, endpoint, application id).
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace SslCertBinding.Net
{
    public class CertificateBinding
    {
        /// <summary>
        /// This stub ignores options; the library keeps them on the binding.
        /// </summary>
        public CertificateBinding(string certificateThumbprint, StoreName certificateStoreName, IPEndPoint ipPort, Guid appId,
            BindingOptions options = null)
            : this(certificateThumbprint, certificateStoreName.ToString(), ipPort, appId)
        {
        }

        internal CertificateBinding(string thumbprint, string storeName, IPEndPoint ipPort, Guid appId)
        {
            Thumbprint = thumbprint;
            StoreName = storeName;
            IpPort = ipPort;
            AppId = appId;
        }

        public string Thumbprint { get; }
        public string StoreName { get; }
        public IPEndPoint IpPort { get; }
        public Guid AppId { get; }
    }

    public class BindingOptions
    {
    }
}
