using System;

namespace Device.Xsi.Client
{
    /// <summary>
    /// An error the XSI server reported in an ErrorInfo document; the message is its summary.
    /// </summary>
    public class XsiException : Exception
    {
        public XsiException(ErrorInfo error)
            : base(error?.summary)
        {
            Error = error;
        }

        public ErrorInfo Error { get; }
    }
}
