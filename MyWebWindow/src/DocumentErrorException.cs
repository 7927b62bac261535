using System;

namespace MyWebWindow
{
    /// <summary>
    /// A script error reported by the page.
    /// </summary>
    public class DocumentErrorException : Exception
    {
        public DocumentErrorException(string message) : base(message)
        {
        }
    }
}
