using System;

namespace Addins
{
    /// <summary>A failed navigation of the hidden browser: the address, its frame and the HTTP status.</summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode)
        {
            Url = url;
            Frame = frame;
            StatusCode = statusCode;
        }

        public string Url { get; }

        public string Frame { get; }

        public int StatusCode { get; }
    }
}
