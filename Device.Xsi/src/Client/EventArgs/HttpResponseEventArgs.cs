/*
 * Reports an HTTP response to handlers with its body already read as text and its status code, so
 * handlers need not read the content again.
 */
using System.Net;
using System.Net.Http;

namespace Device.Xsi.Client.EventArgs
{
    public class HttpResponseEventArgs : System.EventArgs
    {
        public HttpResponseEventArgs(HttpResponseMessage r, string content, HttpStatusCode code)
        {
            Response = r;
            Content = content;
            StatusCode = code;
        }

        public string Content { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public HttpResponseMessage Response { get; }
    }
}
