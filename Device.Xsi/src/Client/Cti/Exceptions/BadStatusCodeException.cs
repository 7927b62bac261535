/*
 * Exception carrying a response status code that the client does not map to a more specific error.
 */
using System;

namespace Device.Xsi.Client.Cti.Exceptions
{
    public class BadStatusCodeException : Exception
    {
        public BadStatusCodeException(int sc)
        {
            StatusCode = sc;
        }

        public int StatusCode { get; set; }
    }
}
