/*
 * Passes an outgoing HttpRequestMessage to event handlers by reference, so handlers see the live
 * message.
 */
using System.Net.Http;

namespace Device.Xsi.Client.EventArgs
{
    public class HttpRequestEventArgs
    {
        public HttpRequestEventArgs(HttpRequestMessage request)
        {
            Request = request;
        }

        public HttpRequestMessage Request { get; }
    }
}
