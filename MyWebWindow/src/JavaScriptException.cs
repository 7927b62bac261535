using System;

namespace MyWebWindow
{
    /// <summary>
    /// A bridge function reported that it failed; the message is its text.
    /// </summary>
    public class JavaScriptException : Exception
    {
        public JavaScriptException(string message) : base(message)
        {
        }
    }
}
