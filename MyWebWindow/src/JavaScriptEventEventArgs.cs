using System;

namespace MyWebWindow
{
    /// <summary>
    /// Holds one EventData, set once on construction.
    /// </summary>
    public class JavaScriptEventEventArgs : EventArgs
    {
        public JavaScriptEventEventArgs(EventData eventData)
        {
            EventData = eventData;
        }

        public EventData EventData { get; }
    }
}
