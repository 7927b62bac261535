using System;

namespace Device.VeldeDor.Client.Exceptions
{
    /// <summary>
    /// A fault reported by the server; Code is its faultcode, e.g. "Server.Session.login.failed".
    /// </summary>
    public class PortaClientException : Exception
    {
        public PortaClientException(string code, string message, Exception innerException = null) : base(message, innerException)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
